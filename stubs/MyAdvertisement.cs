// Stand-in of the ad service: shows no ad, only counts the calls.
public static class MyAdvertisement
{
    public static int shown;

    public static void ShowFullNormal()
    {
        shown++;
    }
}
