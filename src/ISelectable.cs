public interface ISelectable
{
    void Select(bool isSelected, int isRight);
}
