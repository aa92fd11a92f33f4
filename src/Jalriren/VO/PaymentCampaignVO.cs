/*
 * Describes a payment campaign and whether it is running at the current time.
 */
using System;
using System.Globalization;

namespace Jalriren.VO
{
	public class PaymentCampaignVO
	{
		public string start_at;
		public string end_at;
		public string banner_path;
		public string information_url;

		public bool IsOpen
		{
			get
			{
				var now = DateTime.Now;
				// The start time counts as open and the end time counts as closed, both in local
				// time. A null or unparsable time makes DateTime.Parse throw.
				return ParseTime(start_at) <= now && now < ParseTime(end_at);
			}
		}

		private static DateTime ParseTime(string value)
		{
			return DateTime.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
