/*
 * Names four animation modes for a lightning bolt, None being the default.
 */
namespace DigitalRuby.LightningBolt
{
    public enum LightningBoltAnimationMode
    {
        None,
        Random,
        Loop,
        PingPong,
    }
}
