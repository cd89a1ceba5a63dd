// Stand-in for the start-up hook of the licence layer's hidden machinery, which every constructor
// calls first. That machinery is not part of this source, so the stand-in has nothing to prepare.
namespace AppBootstrap
{
    internal static class BaseInitializer
    {
        internal static void SLV0fFIsptsZtjvFft17()
        {
        }
    }
}
