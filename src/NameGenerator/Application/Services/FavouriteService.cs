/*
 * Holds the favourites in memory and mirrors them to SecureStorage as one JSON string under a
 * fixed key. The list starts empty, and LoadAsync must be awaited to replace it with the stored
 * copy. Each Add or Remove that changes the list rewrites the whole JSON.
 */
using NameGenerator.Application.Contracts.Services;
using NameGenerator.Models;
using System.Text.Json;

namespace NameGenerator.Application.Services;

public class FavouriteService : IFavouriteService
{
    public List<FavouriteContent> Favourites => _favourites;

    private string _storagetoken = "fav_oauth_token";
    private List<FavouriteContent> _favourites = new List<FavouriteContent>();

    public FavouriteService()
    {
    }

    private async Task SaveToStorageAsync()
    {
        if(_favourites != null)
        {
            string favouritesJson = JsonSerializer.Serialize(_favourites);
            await SecureStorage.Default.SetAsync(_storagetoken, favouritesJson);
        }
    }

    private async Task LoadFromStorageAsync()
    {
        // Load the JSON string from SecureStorage
        string favouritesJson = await SecureStorage.Default.GetAsync(_storagetoken);
        if (favouritesJson != null)
        {
            // When nothing is stored, the current list is kept. A stored JSON null falls back to
            // an empty list.
            _favourites = JsonSerializer.Deserialize<List<FavouriteContent>>(favouritesJson) ?? new List<FavouriteContent>();
        }
    }

    // Method to load favorites when needed
    public async Task LoadAsync()
    {
        await LoadFromStorageAsync();
    }

    public async Task Add(FavouriteContent subject)
    {
        // Duplicates are judged by Name only, so a second entry with an existing name is ignored
        // and nothing is saved.
        if (!_favourites.Any(x => x.Name == subject.Name))
        {
            _favourites?.Add(subject);
            await SaveToStorageAsync();
        }
    }

    public async Task Remove(FavouriteContent subject)
    {
        if (_favourites.Any(x => x.Name == subject.Name))
        {
            _favourites?.RemoveAll(x => x.Name == subject.Name);
            await SaveToStorageAsync();
        }
    }
}
