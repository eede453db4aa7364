public interface IUsable
{
    bool CanUse(Item item);
    void Use(Item item);
}
