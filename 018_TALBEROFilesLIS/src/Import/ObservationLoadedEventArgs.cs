/*
 * Carries the WellLog built from one record specification to ObservationLoaded handlers, read-only
 * once constructed.
 */
namespace TALBERO.Files.LIS.Import
{
	using System;
	using TALBERO.Data;

	class ObservationLoadedEventArgs : EventArgs
	{

		private WellLog observation;
		#region Constructors
		internal ObservationLoadedEventArgs(WellLog observation)
		{
			this.observation = observation;
		}

		#endregion

		internal WellLog Observation
		{
			get { return observation; }
		}
	}
}
