/*
 * Links a menu page id to its image address as a Uri.
 */
using System;

namespace ApiService.Interfaces.Models
{
    public class OnlineMenuPageImage
    {
        public int PageId { get; set; }

        public Uri ImageUrl { get; set; }
    }
}
