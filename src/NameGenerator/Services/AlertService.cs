/*
 * Shows a modal alert on the given page with one OK button and finishes when it is dismissed.
 */
using NameGenerator.Contracts.Services;

namespace NameGenerator.Services
{
    public class AlertService : IAlertService
    {
        public async Task ShowNotification(Page page, string title, string message)
        {
            await page.DisplayAlert(title, message, "OK");
        }
    }
}
