public enum MenuButtonColor
{
    Blue, Green, Orange, Red, Gray
}
