public interface IContainer
{
    void PlaceObject(Item item);
    void RemoveObject(Item item);
    bool IsAllowedToDrop(Item item);
    bool IsAllowedToPick();
    bool IsFull();
}
