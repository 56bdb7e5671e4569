public class gift_sign_in
{
    public int id;
}
