/*
 * Requests an app review by handing off to the injected rating plugin, which controls how the
 * prompt appears, and logs failures instead of surfacing them.
 */
using Plugin.Maui.AppRating;
using System.Diagnostics;

namespace NameGenerator.Services
{
    public class ReviewService : IReviewService
    {
        private readonly IAppRating _appRating;
        private readonly string _appId = "YOUR_APP_ID";
        private readonly string _packageName = "com.example.petnames";
        public ReviewService(IAppRating appRating)
        {
            _appRating = appRating;
        }

        public async Task RequestReviewAsync()
        {
            try
            {
                await _appRating.PerformInAppRateAsync(true);
            }
            catch (Exception ex)
            {
                // Every plugin exception stops here, so a caller awaiting the task never sees it
                // fail.
                Debug.WriteLine($"Failed to request review: {ex.Message}");
            }
        }
    }
}
