/// <summary>
/// Plain record with no logic; base_res and extra_res remain raw strings.
/// </summary>
public class gift_sign_in
{
    public int id;
    public int round;
    public int count;
    public string base_res;
    public string extra_res;
}
