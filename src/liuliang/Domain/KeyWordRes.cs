/*
 * Plain data holder pairing a deal array with a guide array.
 */
namespace liuliang.Domain
{
    public class KeyWordRes
    {
        public Deal[] deal { get; set; }
        public Guide[] guide { get; set; }
    }
}
