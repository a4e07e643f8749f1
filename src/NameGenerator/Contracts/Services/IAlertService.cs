/*
 * Contract for showing a titled message over a given page.
 */
namespace NameGenerator.Contracts.Services;

public interface IAlertService
{
    Task ShowNotification(Page page, string title, string message);
}
