/*
 * Keeps the app's persisted state and in-memory flags for the rest of the app. The persisted part
 * is an AppStateContent that is stored as JSON in platform secure storage under a single key.
 * SaveAppStateAsync serialises it and LoadAsync reads it back. The group and category lists start
 * empty in the constructor, and menu animation stays on until DisableMenuAnimation turns it off.
 */
using NameGenerator.Contracts.Services;
using NameGenerator.Models;

using System.Text.Json;

using NameGenerator.Domain.Model;
using NameGenerator.Domain.Contracts.Services;
using Microsoft.Maui.Storage;

namespace NameGenerator.Services
{
    /// <summary>
    /// Service to store the state of the application.
    /// </summary>
    public class AppStateService : IAppStateService
    {
        public IEnumerable<GroupDescriptor> Groups { get; internal set; }
        public IEnumerable<CategoryDescriptor> Categories { get; internal set; }

        readonly IDataService _dataService;

        /// <summary>
        /// The same key is used for both writing and reading, so changing it orphans any state
        /// already saved.
        /// </summary>
        string _storagetoken = "state_oauth_token";

        /// <summary>
        /// Starts as defaults (tooltip shown, nothing selected), so the state can be saved before
        /// any load.
        /// </summary>
        AppStateContent PersistentState = new AppStateContent();

        public bool MustAnimateMenu { get; internal set; } = true;

        /// <summary>
        /// Constructs a new <see cref="AppStateService"/>.
        /// </summary>
        public AppStateService(IDataService dataService)
        {
            _dataService = dataService;

            PersistentState = new AppStateContent();
            Groups = new List<GroupDescriptor>();
            Categories = new List<CategoryDescriptor>();
        }

        /// <summary>
        /// Disables the animation of the menu.
        /// </summary>
        public async Task DisableMenuAnimation()
        {
            MustAnimateMenu = false;
        }

        /// <summary>
        /// Saves the state of the application.
        /// </summary>
        public async Task SaveAppStateAsync()
        {
            // The field can only become null through outside assignment; the load path always
            // replaces it with a non-null instance.
            if (PersistentState != null)
            {
                var serialized = JsonSerializer.Serialize(PersistentState);
                await Microsoft.Maui.Storage.SecureStorage.Default.SetAsync(_storagetoken, serialized);
            }
        }

        public async Task LoadAsync()
        {
            await LoadFromStorageAsync();
        }

        public async Task LoadFromStorageAsync()
        {
            var state = await SecureStorage.Default.GetAsync(_storagetoken);
            // When nothing is stored, the current state is kept. A stored JSON literal null
            // deserialises to null and falls back to defaults, while malformed JSON throws a
            // JsonException to the caller.
            if (state != null)
                PersistentState = JsonSerializer.Deserialize<AppStateContent>(state) ?? new AppStateContent();
        }
    }
}
