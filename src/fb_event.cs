public class fb_event
{
}
