/*
 * Holds steps shared by family builders. SetProjectUnits aligns the document's decimal symbol with
 * the current thread culture. CreateParameters creates parameters first and sets formulas
 * afterwards. CreateConnectors creates connectors first and then the links between them. In both
 * creation loops, a failure of one item that raises the creator's known exception is swallowed so
 * the remaining items are still processed.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

using Autodesk.Revit.DB;

using InventorToRFA.Utils;

namespace InventorToRFA
{
    abstract class RFADocumentCreatorBase
    {
        /// <summary>
        /// see RSN-650
        /// </summary>
        /// <param name="document"></param>
        /// <param name="revitObjectFactory"></param>
        protected void SetProjectUnits(Document document, IRevitObjectFactory revitObjectFactory)
        {
            // The thread culture decides the separator: only "," maps to Comma, and every other
            // separator counts as Dot. For example, a de-DE thread with a Dot template gives a
            // mismatch, and the units are replaced with Comma.
            NumberFormatInfo numberFormatInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;                
            Units projectUnits = document.GetUnits();
            DecimalSymbol projectSetting = projectUnits.DecimalSymbol;
            DecimalSymbol threadSetting = DecimalSymbol.Dot;

            if (numberFormatInfo.NumberDecimalSeparator == ",")
                threadSetting = DecimalSymbol.Comma;

            // Nothing is written when the symbols already agree, so no transaction is opened in
            // that case.
            if (threadSetting != projectSetting)
            {
                // The new Units keep the document's unit system and digit grouping and change only
                // the decimal symbol.
                UnitSystem unitSystem = UnitSystem.Metric;
                if (document.DisplayUnitSystem == DisplayUnit.IMPERIAL)
                {
                    unitSystem = UnitSystem.Imperial;
                }
                var units = new Units(unitSystem)
                {
                    DecimalSymbol = threadSetting,
                    DigitGroupingAmount = projectUnits.DigitGroupingAmount,
                    DigitGroupingSymbol = projectUnits.DigitGroupingSymbol
                };

                using (RevitTransaction transaction = new RevitTransaction(revitObjectFactory.Document, "Set Units"))
                {
                    document.SetUnits(units);
                    transaction.Commit();
                }
            }
        }

        protected void CreateParameters(FamilyManager familyMgr, IFamilyParameterCreator familyParameterCreator, IEnumerable<Parameter> parameters)
        {
            // The first pass creates only parameters marked for export. A
            // FamilyParameterCreatorException skips that parameter and the loop continues.
            foreach (Parameter parameter in parameters)
            {
                if (parameter.NeedExportToRevit)
                {
                    try
                    {
                        familyParameterCreator.Create(parameter, familyMgr);
                    }
                    catch (FamilyParameterCreatorException)
                    {
                    }
                }
            }

            // Formulas are set in a second pass over every parameter, so a formula can refer to a
            // parameter that appears later in the list. For example, A = B * 2 works even when B
            // is listed after A.
            foreach (Parameter parameter in parameters)
            {
                FamilyParameterCreator.SetParameterFormula(familyMgr, parameter);
            }
        }

        protected void CreateConnectors(IConnectorCreator connectorCreator, IEnumerable<BIMConnector> connectors,
                                        IConnectorLinkCreator connectorLinkCreator, IEnumerable<BIMConnectorLink> connectorLinks)
        {
            // A null connector or link collection is skipped; an empty one simply does nothing.
            if (connectors != null)
            {
                foreach (BIMConnector bimConnector in connectors)
                {
                    try
                    {
                        connectorCreator.Create(bimConnector);
                    }
                    catch (ConnectorCreatorException)
                    {
                    }
                }
            }

            if (connectorLinks != null)
            {
                foreach (BIMConnectorLink bimConnectorLink in connectorLinks)
                {
                    try
                    {
                        // A link whose connector is missing, or that fails in another known way,
                        // is dropped without stopping the other links.
                        connectorLinkCreator.Create(bimConnectorLink);
                    }
                    catch (ConnectorLinkConnectorMissingCreatorException)
                    {
                    }
                    catch (ConnectorLinkCreatorException)
                    {
                    }
                }
            }
        }
    }
}
