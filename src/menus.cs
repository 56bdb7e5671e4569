public class menus
{
    public string id;
}
