/*
 * Collects the values and depths of one loadable data spec while a record specification is read,
 * and then turns them into a channel. The loader calls AddValue for every frame sample, Reverse
 * for upward records, and AddDepth once the depths are corrected. CreateCanal is called last. A
 * spec with one element per sample becomes a Curve; any other element count becomes a Channel2D.
 */
namespace TALBERO.Files.LIS.Import
{
	using System;
	using System.Collections.Generic;
	using TALBERO.Base;
	using TALBERO.Data;
	using TALBERO.Reading;

	internal class LisCanal : IDisposable
	{
		private bool theDisposed = false;
		/// <summary>
		/// Holds DataSpec.SampleCount value arrays per frame, so its length matches the depth set
		/// built later.
		/// </summary>
		private DoubleArray canalValues = new DoubleArray();
		private List<Depth> theDepthSet = new List<Depth>();
		private DataSpec theDataSpec;

		private CurveValues curveValues;
		private Channel2DValues canal2DValues;

		internal LisCanal(DataSpec dataSpec)
		{
			if (dataSpec == null) throw new ArgumentNullException("dataSpec");
			theDataSpec = dataSpec;
		}

		internal DataSpec DataSpec
		{
			get { return theDataSpec; }
		}

		internal void Reverse()
		{
			theDepthSet.Reverse();
			// Values are reversed together with the depths, passing the element count of each
			// sample, so each value stays aligned with its depth.
			ValuesReverser.Reverse(DataSpec.Count, canalValues);
		}

		internal Channel CreateCanal()
		{
			// With fewer than two depths no channel is built, and the loader skips the null
			// result.
			if (theDepthSet.Count < 2) return null;

			theDisposed = true;
			Channel result = null;
			if (DataSpec.Count == 1)
			{
				// The value wrapper is built once and reused if CreateCanal is called again.
				if (curveValues == null)
				{
					curveValues = new CurveValues(canalValues);
				}
				result = new Curve(
					theDataSpec.Mnemonics, new DepthCollection(theDepthSet),
					curveValues);
			}
			else
			{
				if (canal2DValues == null)
				{
					canal2DValues = new Channel2DValues(DataSpec.Count, canalValues);
				}
				// The as-cast gives null when the spec's kind is not a Canal2DKind.
				Canal2DKind kind = theDataSpec.CanalKind as Canal2DKind;
				result = new Channel2D(
					theDataSpec.Mnemonics, new DepthCollection(theDepthSet),
					canal2DValues, kind);
			}
			result.Units = theDataSpec.Units;
			return result;
		}

		internal void AddDepth(Depth depth)
		{
			theDepthSet.Add(depth);
		}

		internal void AddValue(double[] values)
		{
			canalValues.Add(values);
		}

		#region  IDisposable members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			theDisposed = true;
		}

		~LisCanal()
		{
			Dispose(false);
		}

		#endregion
	}
}
