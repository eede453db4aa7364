public interface IActivatable
{
    bool CanActivate();
    void Activate();
}
