using System.Xml.Serialization;

namespace InventorToRFA
{
  [XmlInclude(typeof(ReferencedConnectorLocation))]
  [XmlInclude(typeof(AbsoluteConnectorLocation))]
  public abstract class BIMConnectorLocation
  {
    public Vector Direction { get; set; }
  }

  //This class is used when the location of the connector can be derived from the location
  //of the associated solid body.
  public class ReferencedConnectorLocation : BIMConnectorLocation
  {
  }

  //This means that the absolute location of the connector in 3D space is known or can
  //be computed without reference to the parent component.
  public class AbsoluteConnectorLocation : BIMConnectorLocation
  {
    public Point Origin { get; set; }
  }
}
