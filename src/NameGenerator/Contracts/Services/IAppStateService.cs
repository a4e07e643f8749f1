/*
 * Declares four asynchronous app-state operations that implementations must provide.
 */
namespace NameGenerator.Contracts.Services;

public interface IAppStateService
{
    Task DisableMenuAnimation();
    Task LoadFromStorageAsync();
    Task SaveAppStateAsync();
    Task LoadAsync();
}
