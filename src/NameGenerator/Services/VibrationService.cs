/*
 * Wraps the default MAUI vibration API: StartVibrate runs the motor for a set time, and
 * StopVibrate cancels it.
 */
using NameGenerator.Contracts.Services;

namespace NameGenerator.Services
{
    public class VibrationService : IVibrationService
    {
        public void StartVibrate(int duration = 500)
        {            
            // Duration is in milliseconds, so the default 500 gives a half-second vibration.
            TimeSpan vibrationDuration = TimeSpan.FromMilliseconds(duration);
            Vibration.Default.Vibrate(vibrationDuration);  
        }
        public void StopVibrate()
        {
            Vibration.Default.Cancel();
        }
    }
}
