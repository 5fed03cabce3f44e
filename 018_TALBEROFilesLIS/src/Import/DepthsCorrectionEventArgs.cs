/*
 * Passes the automatic depth-correction outcome to handlers of the loader's DepthsCorrection
 * event, once monotone depths are built.
 */
namespace TALBERO.Files.LIS.Import
{
	using System;
	using TALBERO.Reading;
	class DepthsCorrectionEventArgs : EventArgs
	{

		#region Constructors

		internal DepthsCorrectionEventArgs(DepthsCorrectionResult result)
		{
			Result = result;
		}

		#endregion
		internal DepthsCorrectionResult Result { get; set; }
	}
}
