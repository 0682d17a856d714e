/*
 * Defines the exceptions thrown by the creator classes; each carries an ErrorDefinitions.ErrorCode
 * alongside the usual message and inner exception. Every constructor funnels into the
 * four-argument base constructor, which stores the code, and any overload without a code records
 * ErrorUndefined. Intermediate parents group curve, face and feature failures so that each group
 * can be caught through one type. The base derives from System.ApplicationException, not the Revit
 * API exception of the same name, so catch clauses for Revit exceptions do not catch these.
 */
using System;

namespace InventorToRFA.Utils{
    /// <summary>
    /// Abstract, so only specific failure kinds can be thrown; every concrete class below derives
    /// from it directly or through one intermediate parent.
    /// </summary>
    abstract class CreatorException: System.ApplicationException
    {
        /// <summary>
        /// A message alone gives a null inner exception and, through the next overload, the
        /// ErrorUndefined code.
        /// </summary>
        protected CreatorException(string message)
            : this(message, null)
        {}

        /// <summary>
        /// Chains to the full constructor with ErrorUndefined, so wrapping a failure without
        /// choosing a code still leaves a defined value.
        /// </summary>
        protected CreatorException(string message, Exception innerException) : this(message, innerException,
            ErrorDefinitions.ErrorCode.ErrorUndefined)
        {}

        /// <summary>
        /// Lets callers attach a code when there is no underlying exception to wrap.
        /// </summary>
        protected CreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : this(message, null, errorCode)
        {}

        /// <summary>
        /// The only constructor that reaches the framework base; every other overload ends here.
        /// </summary>
        protected CreatorException(string message, Exception innerException, 
            ErrorDefinitions.ErrorCode errorCode) : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Read-only and fixed at construction, so it cannot change while the exception is being
        /// rethrown or inspected.
        /// </summary>
        public ErrorDefinitions.ErrorCode ErrorCode { get; }
    }


    /// <summary>
    /// Built from a message only, so it never has an inner exception and its code is always
    /// ErrorUndefined. The connector and connector-link creators catch it alongside Revit API
    /// failures and rewrap it with their own code.
    /// </summary>
    class TransactionFailException: CreatorException
    {
        public TransactionFailException(string message)
            : base(message)
        {}
    }

    /// <summary>
    /// Offers only code-less constructors, so its ErrorCode is always ErrorUndefined.
    /// </summary>
    class XYZCreatorException: CreatorException
    {
        public XYZCreatorException(string message)
            : base(message)
        {}


        public XYZCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }


    /// <summary>
    /// Parent of the line, arc and circle exceptions, so catching it catches all three. It has no
    /// code-taking constructor, so neither it nor its subclasses can carry any code but
    /// ErrorUndefined.
    /// </summary>
    class CurveCreatorException: CreatorException
    {
        public CurveCreatorException(string message)
            : base(message)
        {}

        public CurveCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }


    /// <summary>
    /// Inherits CurveCreatorException's limit: the code is always ErrorUndefined.
    /// </summary>
    class LineCreatorException: CurveCreatorException
    {
        public LineCreatorException(string message)
            : base(message)
        {}

        public LineCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }


    /// <summary>
    /// Like the line exception, it can wrap an inner exception but never sets a code.
    /// </summary>
    class ArcCreatorException: CurveCreatorException
    {
        public ArcCreatorException(string message)
            : base(message)
        {}


        public ArcCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }


    /// <summary>
    /// Third curve subtype; the same two code-less constructors, so the code stays ErrorUndefined.
    /// </summary>
    class CircleCreatorException: CurveCreatorException
    {
        public CircleCreatorException(string message)
            : base(message)
        {}


        public CircleCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }


    /// <summary>
    /// Accepts only a message with an inner exception, which leaves the code at ErrorUndefined.
    /// </summary>
    class PlaneCreatorException: CreatorException
    {
        public PlaneCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }


    /// <summary>
    /// Same single constructor shape as the plane exception; there is no message-only form.
    /// </summary>
    class ProfilePathCreatorException: CreatorException
    {
        public ProfilePathCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }


    /// <summary>
    /// Also limited to a message with an inner exception and the ErrorUndefined code.
    /// </summary>
    class ProfileCreatorException: CreatorException
    {
        public ProfileCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }

    /// <summary>
    /// Unlike the profile exceptions above, it can also take an explicit code together with an
    /// inner exception, but not a code alone.
    /// </summary>
    class ProfileReferenceCreatorException: CreatorException
    {
        public ProfileReferenceCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public ProfileReferenceCreatorException(string message, Exception innerException, 
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Two constructors: a wrapped failure with ErrorUndefined, or a wrapped failure with a chosen
    /// code.
    /// </summary>
    class PathCreatorException: CreatorException
    {
        public PathCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public PathCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Mirrors the path exception's two constructors.
    /// </summary>
    class PathReferenceCreatorException: CreatorException
    {
        public PathReferenceCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public PathReferenceCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Same pair of constructors; a code can only be given together with an inner exception.
    /// </summary>
    class PathEntityCreatorException: CreatorException
    {
        public PathEntityCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public PathEntityCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Same pattern: it always expects an inner exception, with or without a code.
    /// </summary>
    class SketchCreatorException: CreatorException
    {
        public SketchCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public SketchCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Same two constructors as the sketch exception.
    /// </summary>
    class SketchPlaneCreatorException: CreatorException
    {
        public SketchPlaneCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public SketchPlaneCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Same two constructors; there is no code-only form.
    /// </summary>
    class ReferenceCurveCreatorException: CreatorException
    {
        public ReferenceCurveCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public ReferenceCurveCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Adds a code-only constructor to the usual pair, for failures with no underlying exception to
    /// wrap.
    /// </summary>
    class ReferencePlaneCreatorException: CreatorException
    {
        public ReferencePlaneCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public ReferencePlaneCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public ReferencePlaneCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Like XYZCreatorException, it offers only code-less constructors, so its code is always
    /// ErrorUndefined.
    /// </summary>
    class MatrixCreatorException: CreatorException
    {
        public MatrixCreatorException(string message)
            : base(message)
        {}

        public MatrixCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }


    /// <summary>
    /// Parent of the planar, conical, cylindrical, revolved and generic face exceptions. Each
    /// subclass mirrors its three constructors, so it can carry a code with or without an inner
    /// exception.
    /// </summary>
    class FaceCreatorException: CreatorException
    {
        public FaceCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public FaceCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public FaceCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Catchable as FaceCreatorException, with the same three constructor shapes.
    /// </summary>
    class PlanarFaceCreatorException: FaceCreatorException
    {
        public PlanarFaceCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public PlanarFaceCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public PlanarFaceCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Another face subtype with the three constructor shapes of its parent.
    /// </summary>
    class ConicalFaceCreatorException: FaceCreatorException
    {
        public ConicalFaceCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public ConicalFaceCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public ConicalFaceCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Face subtype; constructors pass straight through to FaceCreatorException.
    /// </summary>
    class CylindricalFaceCreatorException: FaceCreatorException
    {
        public CylindricalFaceCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public CylindricalFaceCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public CylindricalFaceCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Face subtype with the same three pass-through constructors.
    /// </summary>
    class RevolvedFaceCreatorException: FaceCreatorException
    {
        public RevolvedFaceCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public RevolvedFaceCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public RevolvedFaceCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Last face subtype; catching FaceCreatorException also catches it.
    /// </summary>
    class GenericFaceCreatorException: FaceCreatorException
    {
        public GenericFaceCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public GenericFaceCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public GenericFaceCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Exposes all four base constructor shapes, including the message-only one.
    /// </summary>
    class SolidBodyCreatorException: CreatorException
    {
        public SolidBodyCreatorException(string message)
            : base(message)
        { }

        public SolidBodyCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public SolidBodyCreatorException(string message, ErrorDefinitions.ErrorCode errorCode)
        :base(message, errorCode)
        { }

        public SolidBodyCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Parent of the extrusion, loft, pattern, revolution and sweep exceptions. It exposes all four
    /// constructor shapes, so each subclass can offer them too.
    /// </summary>
    class FeatureCreatorException: CreatorException
    {
        public FeatureCreatorException(string message)
            : base(message)
        { }

        public FeatureCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public FeatureCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public FeatureCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Catchable as FeatureCreatorException, and it forwards all four constructor shapes.
    /// </summary>
    class ExtrusionCreatorException: FeatureCreatorException
    {
        public ExtrusionCreatorException(string message)
            : base(message)
        {}

        public ExtrusionCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public ExtrusionCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public ExtrusionCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Feature subtype with the same four forwarding constructors.
    /// </summary>
    class LoftCreatorException: FeatureCreatorException
    {
        public LoftCreatorException(string message)
            : base(message)
        {}

        public LoftCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public LoftCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public LoftCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Feature subtype; any of the four shapes reaches the base unchanged.
    /// </summary>
    class PatternCreatorException: FeatureCreatorException
    {
        public PatternCreatorException(string message)
            : base(message)
        {}

        public PatternCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public PatternCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public PatternCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Feature subtype with the same four constructors.
    /// </summary>
    class RevolutionCreatorException: FeatureCreatorException
    {
        public RevolutionCreatorException(string message)
            : base(message)
        {}

        public RevolutionCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public RevolutionCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public RevolutionCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Feature subtype that a catch for FeatureCreatorException also handles.
    /// </summary>
    class SweepCreatorException: FeatureCreatorException
    {
        public SweepCreatorException(string message)
            : base(message)
        {}

        public SweepCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public SweepCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public SweepCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Derives directly from CreatorException, not from SweepCreatorException, so a catch for sweep
    /// or feature failures does not catch it.
    /// </summary>
    class SweepProfileCreatorException: CreatorException
    {
        public SweepProfileCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public SweepProfileCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Always wraps an inner exception, with or without a code.
    /// </summary>
    class FamilyParameterCreatorException: CreatorException
    {
        public FamilyParameterCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public FamilyParameterCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// AbsoluteConnectorLocationCreator always supplies ErrorCreateConnector. It passes the wrapped
    /// Revit or transaction failure, or for an unknown connector type the code alone.
    /// </summary>
    class ConnectorCreatorException: CreatorException
    {
        public ConnectorCreatorException(string message, Exception innerException)
            : base(message, innerException)
        {}

        public ConnectorCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public ConnectorCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// ConnectorLinkCreator throws it with ErrorCreateConnectorLink and the wrapped failure.
    /// </summary>
    class ConnectorLinkCreatorException: CreatorException
    {
        public ConnectorLinkCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public ConnectorLinkCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public ConnectorLinkCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }

    /// <summary>
    /// A sibling of ConnectorLinkCreatorException, not a subclass, so a catch for that type does
    /// not catch this one. ConnectorLinkCreator throws it with
    /// ErrorCreateConnectorLinkConnectorFail when an id has no connector element.
    /// </summary>
    class ConnectorLinkConnectorMissingCreatorException: CreatorException
    {
        public ConnectorLinkConnectorMissingCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public ConnectorLinkConnectorMissingCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public ConnectorLinkConnectorMissingCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Three constructors: a wrapped failure, a code alone, or both.
    /// </summary>
    class AssetCreatorException: CreatorException
    {
        public AssetCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public AssetCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public AssetCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Always wraps an inner exception and has no code-only form.
    /// </summary>
    class MaterialCreatorException: CreatorException
    {
        public MaterialCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public MaterialCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Same pair of constructors as the material exception.
    /// </summary>
    class AppearanceCreatorException: CreatorException
    {
        public AppearanceCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public AppearanceCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }


    /// <summary>
    /// Three constructors, so geometry import failures can carry a code with or without an inner
    /// exception.
    /// </summary>
    class DerivedSubstituteGeometriesCreatorException: CreatorException
    {
        public DerivedSubstituteGeometriesCreatorException(string message, Exception innerException)
            : base(message, innerException)
        { }

        public DerivedSubstituteGeometriesCreatorException(string message, ErrorDefinitions.ErrorCode errorCode) : 
            base(message, errorCode)
        { }

        public DerivedSubstituteGeometriesCreatorException(string message, Exception innerException,
            ErrorDefinitions.ErrorCode errorCode) : 
            base(message, innerException, errorCode)
        { }
    }

}
