/// <summary>
/// The drag handle of a lineup row, wired to its list and the lineup screen.
/// </summary>
public class FormationDragItem : UIDragDropItem
{
    public HeroNewFormationList scroll;
    public NewFormationPanel formation;
}
