/*
 * Links a menu item id to its image address as a Uri.
 */
using System;

namespace ApiService.Interfaces.Models
{
    public class OnlineMenuItemImage
    {
        public int MenuItemId { get; set; }

        public Uri ImageUrl { get; set; }
    }
}
