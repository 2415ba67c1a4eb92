/*
 * Caches an online menu's header as a CacheableItem: id, name, virtual location, time window and
 * day. The converting constructor copies those six values from an OnlineMenuResponseModel. Pages
 * is not set by it and stays null.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineMenu;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.OnlineMenu
{
	public class CacheableLocalOnlineMenuResponseModel : CacheableItem
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public int? VirtualLocationNo { get; set; }

		public IEnumerable<OnlineMenuPageResponseModel> Pages { get; set; }

		/// <summary>
		/// StartTime and EndTime are nullable TimeSpans copied as-is. Nothing here checks that
		/// StartTime precedes EndTime or that both are set together.
		/// </summary>
		public TimeSpan? StartTime { get; set; }

		public TimeSpan? EndTime { get; set; }

		public ScheduleDay DayOfWeek { get; set; }

		/// <summary>
		///     For LiteDB serialization purposes only
		/// </summary>
		[Obsolete("For LiteDB serialization purposes only")]
		public CacheableLocalOnlineMenuResponseModel()
		{
		}

		/// <summary>
		///     Convert a value to a cacheable object
		/// </summary>
		/// <param name="model">Online menu response model</param>
		public CacheableLocalOnlineMenuResponseModel(OnlineMenuResponseModel model)
		{
			Id = model.Id;
			Name = model.Name;
			VirtualLocationNo = model.VirtualLocationNo;
			StartTime = model.StartTime;
			EndTime = model.EndTime;
			DayOfWeek = model.DayOfWeek;
		}
	}
}
