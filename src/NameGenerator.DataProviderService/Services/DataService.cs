/*
 * Serves random content descriptors and picture file names, and summarises the groups and
 * categories of the shared tag constants. The constructor shuffles the picture names and starts
 * from the full tag list. LoadAsync counts the groups and categories and marks every name as
 * selected. ReloadTagsByFilter narrows the working tag set to match a filter.
 * GetRandomContentAsync and SetContentAsMarked set HasBeenMarked on the descriptor objects
 * themselves, so a tag stays marked after a reload that includes it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NameGenerator.Domain.Contracts.Services;
using NameGenerator.Domain.Model;

namespace NameGenerator.DataProviderService.Services
{
    public class DataService : IDataService
    {
        /// <summary>
        /// Upper bound for picture numbering and wrap-around; the constructor loop stops one short
        /// of it, giving 131 names.
        /// </summary>
        private readonly int _totalpictures = 132;
        private readonly IList<string> _pictures = new List<string>();
        /// <summary>
        /// Cursor into the shuffled picture list, shared across calls and never reset except on
        /// wrap.
        /// </summary>
        private int _currentPictureIndex = 0;

        private IList<ContentDescriptor> _tags = new List<ContentDescriptor>();

        public DataService()
        {
            // i runs 1..131, producing img001.jpg through img131.jpg.
            for (int i = 1; i < _totalpictures; i++)
            {
                _pictures.Add($"img{i.ToString("000")}.jpg");
            }

            _pictures.RandomizeOrder();

            _tags = Constants.AppContentConstants.Tags;
            Groups = new List<GroupDescriptor>();
            Categories = new List<CategoryDescriptor>();
        }

        public IList<GroupDescriptor> Groups { get; private set; }

        public IList<CategoryDescriptor> Categories { get; private set; }

        public async Task LoadAsync()
        {
            // Categories are computed before Groups; both are rebuilt from the constants each time
            // this runs.
            Categories = await GetAllCategoriesAsync();
            Groups = await GetAllGroupsAsync();

            if (Categories != null)
            {
                // After loading, every known category and group name counts as selected.
                _categoriesSelected = Categories.Select(c => c.Name).ToList();
            }

            if (Groups != null)
            {
                _groupsSelected = Groups.Select(x => x.Name).ToList();
            }

        }
        public IEnumerable<string> GetGroupsSelected()
        {
            return _groupsSelected;
        }
        public IEnumerable<string> GetCategoriesSelected()
        {
            return _categoriesSelected;
        }

        IList<string> _groupsSelected = new List<string>();
        IList<string> _categoriesSelected = new List<string>();

        public void SetContentAsMarked(IEnumerable<string> tagNames)
        {
            if (tagNames == null)
            {
                return;
            }
            foreach (var name in tagNames)
            {
                // All tags with a matching name are marked, not just the first.
                var similarTags = _tags.Where(x => x.Tag == name);
                foreach (var similarTag in similarTags)
                {
                    similarTag.HasBeenMarked = true;
                }
            }
        }
        public async Task ReloadTagsByFilter(IList<string> categories = null, IList<string> groups = null)
        {
            await Task.Run(() =>
            {
                // The stored selections take the arguments as given, including null.
                _groupsSelected = groups;
                _categoriesSelected = categories;

                var selectedTags = new List<ContentDescriptor>();
                foreach (var content in Constants.AppContentConstants.Tags)
                {
                    // A null filter list disables that dimension; otherwise a tag passes if any of
                    // its categories (and then any of its groups) is in the list.
                    if(categories == null || content.Categories.Any(x => categories.Contains(x)))
                    {
                        if (groups == null || content.Groups.Any(x => groups.Contains(x)))
                        {
                            selectedTags.Add(content);
                        }
                    }
                }
                _tags = selectedTags;
            });
        }
        public async Task<ContentDescriptor> GetRandomContentAsync()
        {
            return await Task.Run(() =>
            {
                // Only unmarked tags are candidates; once all are marked this yields null.
                var content = _tags.Where(x => !x.HasBeenMarked).ToList().RandomOrDefault();
                if (content != null)
                {
                    // Marking here stops the same content from being returned again until it is
                    // filtered out or the service is recreated.
                    content.HasBeenMarked = true;
                }
                return content;
            });
        }

        public async Task<string> GetRandomPictureAsync(string category = "")
        {
            return await Task.Run(() =>
            {
                var picture = _pictures[_currentPictureIndex];
                _currentPictureIndex++;
                // With 131 names the index runs 0..130 and returns to 0 after 130, so the shuffled
                // order repeats without reshuffling.
                if (_currentPictureIndex >= _totalpictures - 1)
                {
                    _currentPictureIndex = 0;
                }
                return picture;
            });
        }

        private async Task<IList<GroupDescriptor>> GetAllGroupsAsync()
        {
            return await Task.Run(() =>
            {
                var res = new List<GroupDescriptor>();

                foreach (var tag in Constants.AppContentConstants.Tags)
                {
                    if (tag?.Groups != null)
                    {
                        foreach (var group in tag.Groups)
                        {
                            if (group == null)
                            {
                                continue;
                            }
                            // Linear lookup by name, so counting takes quadratic time in the
                            // number of distinct groups.
                            var existing = res.FirstOrDefault(x => x.Name == group);
                            if (existing == null)
                            {
                                res.Add(new GroupDescriptor
                                {
                                    Name = group,
                                    TagsCount = 1
                                });
                            }
                            else
                            {
                                // TagsCount counts occurrences, so a group listed twice on one tag
                                // adds 2.
                                existing.TagsCount++;
                            }
                        }
                    }
                }

                return res.ToList();
            });
        }

        private async Task<IList<CategoryDescriptor>> GetAllCategoriesAsync()
        {
            return await Task.Run(() =>
            {
                var res = new List<CategoryDescriptor>();

                foreach (var tag in Constants.AppContentConstants.Tags)
                {
                    if (tag?.Categories != null)
                    {
                        foreach (var category in tag.Categories)
                        {
                            if (category == null)
                            {
                                continue;
                            }
                            // Same counting as for groups: three tags carrying category "A" give
                            // one descriptor with TagsCount 3.
                            var existing = res.FirstOrDefault(x => x.Name == category);
                            if (existing == null)
                            {
                                res.Add(new CategoryDescriptor
                                {
                                    Name = category,
                                    TagsCount = 1
                                });
                            }
                            else
                            {
                                existing.TagsCount++;
                            }
                        }
                    }
                }

                return res.ToList();
            });
        }
    }
}
