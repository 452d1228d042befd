/// <summary>
/// The playing view of a voice row; it shows the same title and play time as the idle view.
/// </summary>
public class Item_Play : Item_None
{
}
