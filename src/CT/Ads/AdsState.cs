/*
 * Ad display states, with Any alongside On and Off.
 */
namespace CT.Ads
{
    public enum AdsState { Any, On, Off }
}
