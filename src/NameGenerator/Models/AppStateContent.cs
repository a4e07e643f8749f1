using NameGenerator.Domain.Model;
using System.Collections;
using System.Collections.Generic;

namespace NameGenerator.Models
{
    /// <summary>
    /// Model to store the state of the application.
    /// </summary>
    public class AppStateContent
    {
        /// <summary>
        /// Gets or sets a value indicating whether to show the tooltip.
        /// </summary>
        public bool ShowTooltip { get; set; } = true;

        /// <summary>
        /// Gets or sets the categories selected.
        /// </summary>
        public IEnumerable<string> CategoriesSelected { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the groups selected.
        /// </summary>
        public IEnumerable<string> GroupsSelected { get; set; } = new List<string>();
    }
}
