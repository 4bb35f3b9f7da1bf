/// <summary>
/// Drag-and-drop item type that adds nothing to UIDragDropItem's own behaviour.
/// </summary>
public class BagGridItem : UIDragDropItem
{
}
