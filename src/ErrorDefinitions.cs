/*
 * Classifies error codes into statuses by where each code sits between marker members of one enum,
 * and pairs a code with an element id and free text in CreatorError. GetStatus relies only on the
 * ordinal order of ErrorCode, not on member names. Adding a code therefore means placing it
 * between the right Begin and End markers.
 */
namespace InventorToRFA
{
  public class ErrorDefinitions
  {
    public enum Status
    {
      Unknown,
      Information,
      Ok,
      Warning,
      Error
    }

    /// <summary>
    /// Each range test is strict on both ends, so the marker members themselves, ErrorUndefined and
    /// InformationEnd all map to Unknown, while Ok is matched exactly. The ranges do not overlap,
    /// so the order of the checks does not change the result. Example: ErrorBegin has ordinal 2, so
    /// ErrorUnknown at 3 satisfies 2 &lt; 3 and is below ErrorEnd, which returns Error.
    /// </summary>
    public static Status GetStatus(ErrorCode errorCode)
    {
      if (ErrorCode.ErrorBegin < errorCode
        && errorCode < ErrorCode.ErrorEnd)
        return Status.Error;

      if (ErrorCode.WarningBegin < errorCode 
        && errorCode < ErrorCode.WarningEnd)
        return Status.Warning;

      if (ErrorCode.Ok == errorCode)
        return Status.Ok;

      if (ErrorCode.InformationBegin < errorCode
        && errorCode < ErrorCode.InformationEnd)
        return Status.Information;

      return Status.Unknown;
    }
    /// <summary>
    /// Members take implicit ordinals in declaration order, so reordering or inserting a member
    /// shifts every later numeric value, and anything that stores these codes as numbers will read
    /// different meanings afterwards.
    /// </summary>
    public enum ErrorCode
    {
      ErrorUndefined,
      Ok,

      // < Error range >
      ErrorBegin,
      ErrorUnknown,

      // CHECK ERRORS
      ErrorCheckFeatureNotSupportedFeatureType,
      ErrorCheckFeatureNotSupportedSickStatus,
      ErrorCheckFeatureUnexpectedError,
      ErrorCheckFeatureNotSupportedExtentEntity,
      ErrorCheckFeatureNotSupportedToNext,
      ErrorCheckFeatureNotSupportedAllForNewSolid,
      ErrorCheckFeatureNotSupportedAllForJoin,
      ErrorCheckFeatureNotSupportedIntersection,
      ErrorCheckFeatureNotSupportedTaperAngle,
      ErrorCheckFeatureNotSupportedSketchProfile,
      ErrorCheckFeatureNotSupportedAxisBetweenProfile,
      ErrorCheckFeatureNotSupportedRevolveExtent,
      ErrorCheckFeatureNotSupportedSweepType,
      ErrorCheckFeatureNotSupportedSweepOrientation,
      ErrorCheckFeatureNotSupportedSweepSketchPlane,
      ErrorCheckFeatureNotSupportedSweepPath,
      // EXTRACTOR ERRORS
      ErrorExtractPart,
      ErrorExtractSketchEntity,
      ErrorExtractSketchPlane,
      ErrorExtractProfileEntity,
      ErrorExtractProfilePath,
      ErrorExtractProfile,
      ErrorExtractPath,
      ErrorExtractPathEntity,
      ErrorExtractReferencePlane,
      ErrorExtractWorkPlane,
      ErrorExtractFace,
      ErrorExtractConicalFace,
      ErrorExtractCylindricalFace,
      ErrorExtractPlanarFace,
      ErrorExtractRevolvedFace,
      ErrorExtractGenericFace,
      ErrorExtractFeatureItem,
      ErrorExtractExtrude,
      ErrorExtractExtrudeDefinition,
      ErrorExtractLoft,
      ErrorExtractPattern,
      ErrorExtractRevolve,
      ErrorExtractRevolveExtent,
      ErrorExtractSweep,
      ErrorExtractSweepNotSupportedPath,
      ErrorExtractSolidBody,
      ErrorExtractConnectorItem,
      ErrorExtractConnector,
      ErrorExtractConnectorDefinition,
      ErrorExtractConnectorGeometry,
      ErrorExtractConnectorLink,
      ErrorExtractAsset,
      ErrorExtractAppearances,
      ErrorExtractBodyAppearance,
      ErrorExtractFeatureAppearance,
      ErrorExtractFaceAppearance,
      ErrorExtractDerivedSubstituteData,
      ErrorExtractDerivedSubstituteGeometries,
      // CREATOR ERRORS
      ErrorCreateLine,
      ErrorCreatorArc,
      ErrorCreatorCircle,
      ErrorCreatePlane,
      ErrorCreateSketch,
      ErrorCreateSketchPlane,
      ErrorCreateReferenceCurve,
      ErrorCreateProfile,
      ErrorCreateProfilePath,
      ErrorCreateProfileReference,
      ErrorCreatePath,
      ErrorCreatePathEntity,
      ErrorCreatePathReference,
      ErrorCreateReferencePlane,
      ErrorCreatePlanarFace,
      ErrorCreateConicalFace,
      ErrorCreateCylindricalFace,
      ErrorCreateRevolvedFace,
      ErrorCreateGenericFace,
      ErrorCreateExtrude,
      ErrorCreateLoft,
      ErrorCreatePattern,
      ErrorCreateRevolve,
      ErrorCreateSweep,
      ErrorCreateSweepProfile,
      ErrorCreateSolidBody,
      ErrorCreateConnector,
      ErrorCreateConnectorAttachmentMissing,
      ErrorCreateConnectorLink,
      ErrorCreateConnectorLinkConnectorFail,
      ErrorCreateAsset,
      ErrorCreateMaterial,
      ErrorCreateObjectCreatingNotFinished,
      /// <summary>
      /// A new error code must be inserted before ErrorEnd; one placed after InformationEnd would
      /// make GetStatus return Unknown.
      /// </summary>
      ErrorCreateDerivedSubstituteGeometries,
      // < /Error range >

      ErrorEnd,

      // < Warning range >
      WarningBegin,
      // CHECK WARNINGS
      WarningCheckFeatureNotSupportedSurface,
      // CREATOR WARNINGS
      WarningCreatorParamTypeNotSupported,
      /// <summary>
      /// Last member of the Warning range; a new warning code must go before WarningEnd to be
      /// classed as Warning.
      /// </summary>
      WarningCreatorParamFormulaInvalid,
      // < /Warning range >

      WarningEnd,

      // < Information range >
      InformationBegin,

      // EXTRACTOR WARNINGS
      WarningExtractorParameter,
      // CREATOR WARNINGS
      WarningCreatorParamValueOutOfRange,
      /// <summary>
      /// Like the two members above it, every member from here through RevitFailureError sits in
      /// the Information range, so GetStatus returns Information for them even where Warning or
      /// Error appears in the name.
      /// </summary>
      WarningCreatorBindParameter,
      WarningExtractorReferencePlane,
      WarningExtractorSketchPlane,
      WarningExtractorExtrude,
      WarningExtractorOmniClass,
      WarningExtractorModelProperty,
      WarningCreatorUnknown,
      WarningCreatorOmniClass,
      WarningCreatorModelProperty,
      WarningCreateFamilyAppearance,
      WarningCreateBodyAppearance,
      WarningCreateFeatureAppearance,
      WarningCreateFaceAppearance,
      RevitFailureWarning,
      RevitFailureError,
      // < /Information range >

      InformationEnd
    }

    /// <summary>
    /// Carries one creator failure: the element id it concerns, its code, whose status GetStatus
    /// can derive, and extra text.
    /// </summary>
    public struct CreatorError
    {
      public uint ElementId;
      public ErrorDefinitions.ErrorCode ErrCode;
      public string AdditionalInformation;

      public CreatorError(uint elementId, ErrorDefinitions.ErrorCode errCode, string additionalInformation)
      {
        ElementId             = elementId;
        ErrCode               = errCode;
        AdditionalInformation = additionalInformation;
      }
    }
  }
}
