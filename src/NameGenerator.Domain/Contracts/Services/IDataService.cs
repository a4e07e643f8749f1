/*
 * Contract for the provider of names: the categories and groups, the saved filter, the names
 * already shown, and a random name and picture.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NameGenerator.Domain.Model;

namespace NameGenerator.Domain.Contracts.Services
{
    public interface IDataService
    {
        IList<GroupDescriptor> Groups { get; }
        IList<CategoryDescriptor> Categories { get; }
        Task LoadAsync();
        IEnumerable<string> GetGroupsSelected();
        IEnumerable<string> GetCategoriesSelected();
        void SetContentAsMarked(IEnumerable<string> tagNames);
        Task ReloadTagsByFilter(IList<string> categories = null, IList<string> groups = null);
        Task<ContentDescriptor> GetRandomContentAsync();
        Task<string> GetRandomPictureAsync(string category = "");
    }
}
