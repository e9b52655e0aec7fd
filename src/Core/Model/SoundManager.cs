/*
 * Holds isSound, one static flag shared by all code, false until set.
 */
namespace Core.Model
{
    public class SoundManager
    {
        public static bool isSound;
    }
}
