/*
 * Holds a component's identifier, orientation matrix, classification strings, family type and
 * collection of model properties as settable properties.
 */
using System.Xml.Serialization;

namespace InventorToRFA
{
  public class BIMComponentDescription
  {
    public uint Id { get; set; }
    public Matrix Orientation { get; set; }

    public string OmniClass { get; set; }
    public string RevitCategory { get; set; }
    public string FamilyType { get; set; }

    public ModelPropertyCollection ModelProperties { get; set; }
  }
}
