/*
 * Event data holding a settable message for an ad that failed to load.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs {
		public AdFailedToLoadEventArgs(){}

		public string Message {
			get;set;
		}
	}
}
