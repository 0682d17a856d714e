/*
 * Joins two connectors by their ids under a link id of its own.
 */
namespace InventorToRFA
{
  public class BIMConnectorLink
  {
    public uint Id { get; set; }
    
    public uint connectorId1 { get; set; }

    public uint connectorId2 { get; set; }
  }
}
