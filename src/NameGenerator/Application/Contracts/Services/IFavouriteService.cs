/*
 * Contract for the favourites store: an in-memory list with asynchronous load, add and remove.
 */
using NameGenerator.Models;

namespace NameGenerator.Application.Contracts.Services;

public interface IFavouriteService
{
    public List<FavouriteContent> Favourites { get; }
    Task LoadAsync();
    Task Add(FavouriteContent subject);
    Task Remove(FavouriteContent subject);
}
