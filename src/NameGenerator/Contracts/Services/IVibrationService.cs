/*
 * Contract for starting a timed device vibration and cancelling it early.
 */
namespace NameGenerator.Contracts.Services
{
    public interface IVibrationService
    {
        void StartVibrate(int duration = 500);
        void StopVibrate();
    }
}
