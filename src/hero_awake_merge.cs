/// <summary>
/// Plain record whose id, material_req and gold_req are all strings, none parsed.
/// </summary>
public class hero_awake_merge
{
    public string id;
    public string material_req;
    public string gold_req;
}
