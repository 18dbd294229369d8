/*
 * Fixed English strings for the restore button and the unlock-everything purchase offer.
 */
namespace Game.Const
{
    public class TextConst
    {
        public const string TEXT_1 = "Restore";
        public const string TEXT_5 = "Unlock everything";
        public const string TEXT_6 = "Unlock all scenes and characters with one purchase.";
    }
}
