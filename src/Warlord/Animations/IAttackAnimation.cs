namespace Warlord.Animations
{
    public interface IAttackAnimation
    {
        /// <summary>
        /// Starts the attack animation.
        /// </summary>
        void KickOff();
    }
}
