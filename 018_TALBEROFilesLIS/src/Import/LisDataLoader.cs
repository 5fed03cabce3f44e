/*
 * Loads well logs from a LIS file, building one WellLog per record specification that has depths.
 * For each specification it creates a LisCanal per loadable data spec and reads every data
 * record's frames into them. It then reverses the data of upward records, corrects the depths to a
 * monotone set and spreads that set over each sample. Finally it builds the channels. Progress
 * events are raised at each stage, and GetProcessStepCount counts steps for a matching progress
 * range. Setting IsProcessCanceled makes the next check throw CancelLongProcessException. LoadFile
 * catches it and stops quietly, keeping the logs already added to the result list.
 */
namespace TALBERO.Files.LIS.Import
{
	using System;
	using System.Collections.Generic;
	using TALBERO.Base;
	using TALBERO.Data;
	using TALBERO.Reading;

	internal class LisDataLoader
	{
		#region Events
		internal event EventHandler StartLoadLogicalFile;
		internal event EventHandler LoadSpecificationAndCreateObservation;
		internal event EventHandler ObservationWithoutDepthCanal;
		internal event EventHandler LoadSpecificationAndCreateObservationEnded;
		internal event EventHandler LoadLogicalFileEnded;
		internal event EventHandler NotLoadableCanals;
		internal event EventHandler DataBlockLoaded;
		internal event EventHandler ErrorLoadDataBlock;
		internal event EventHandler ReverseCanalValues;

		internal event EventHandler<DepthsCorrectionEventArgs> DepthsCorrection;
		internal event EventHandler DepthSetForCanalsCreated;

		internal event EventHandler<ObservationLoadedEventArgs> ObservationLoaded;

		internal bool IsProcessCanceled { get; set; }
		#endregion

		internal static DataFile CreateDataFile(string filePath)
		{
			return new LISFile(filePath);
		}

		/// <summary>
		/// Example: a specification with 10 records, direction Up and 3 loadable specs adds 10 + 3
		/// + 2 = 15 steps. These are one per DataBlockLoaded, one per ReverseCanalValues and two
		/// for the monotone depth and observation stages.
		/// </summary>
		internal static int GetProcessStepCount(DataFile dataFile)
		{
			LISFile lisFile = dataFile as LISFile;
			int processStepCount = 0;
			foreach (LogicalFile logicalFile in lisFile.LogicalFileSet)
			{
				foreach (LRSpecification lrSpecification in logicalFile.SpecificationSet)
				{
					//число записей
					processStepCount += lrSpecification.LRDataSet.Count;
					if (lrSpecification.Direction == RecordDirection.Up)
					{
						foreach (DataSpec dataSpec in lrSpecification.DataSpecSet)
						{
							//данные в обратном порядке добавляются еще раз
							if (dataSpec.Loadable) processStepCount += 1;
						}
					}
					processStepCount += 2; //Создание набора наблюдений, построение монотонной глубины
				}
			}
			return processStepCount;
		}

		internal void LoadFile(IList<WellLog> result, DataFile dataFile)
		{
			LISFile lisFile = dataFile as LISFile;

			try
			{
				// One reader over the file is shared by all specifications; its Specification is
				// switched before each one is read.
				using (LRDataReader lisLRDataReader = new LRDataReader(lisFile.Name))
				{
					foreach (LogicalFile logicalFile in lisFile.LogicalFileSet)
					{
						if (StartLoadLogicalFile != null) StartLoadLogicalFile(this, new EventArgs());//1

						foreach (LRSpecification specification in logicalFile.SpecificationSet)
						{
							if (LoadSpecificationAndCreateObservation != null) LoadSpecificationAndCreateObservation(this, new EventArgs());//2

							lisLRDataReader.Specification = specification;
							// A specification is loaded only if its depth is stored once per
							// record or it has a depth canal; otherwise
							// ObservationWithoutDepthCanal is raised and nothing is added.
							if (specification.DepthOneOnRecord || specification.CheckDepthCanal())
							{
								WellLog observation = LoadObservation(lisLRDataReader);

								//Добавляем наблюдениям данные из логического файла
								if (observation != null)
								foreach (DataFileParametersItem parameter in logicalFile.Parameters.Parameters)
								{
									// Logical-file parameter values are copied onto each
									// observation as strings.
									Parameter<object> observationParameter =
										new Parameter<object>(parameter.Name, parameter.Value.ToString());
									observationParameter.Units = parameter.Units;
									observationParameter.Description = parameter.Description;
									observation.Parameters.Add(observationParameter);
								}

								// LoadObservation returns null when no data spec is loadable.
								if (observation != null) result.Add(observation);

								if (LoadSpecificationAndCreateObservationEnded != null)
									LoadSpecificationAndCreateObservationEnded(this, new EventArgs());//3

								if (IsProcessCanceled) throw new CancelLongProcessException();
							}
							else
							{
								if (ObservationWithoutDepthCanal != null)
									ObservationWithoutDepthCanal(this, new EventArgs());//2
							}
						}

						if (LoadLogicalFileEnded != null) LoadLogicalFileEnded(this, new EventArgs());//4
					}
				}
			}
			catch (CancelLongProcessException)
			{
				//Do nothing
			}
		}

		private WellLog LoadObservation(LRDataReader lisLRDataReader)
		{
			List<LisCanal> canalSet = CreateCanals(lisLRDataReader.Specification);
			if (canalSet.Count == 0)
			{
				if (NotLoadableCanals != null) NotLoadableCanals(this, new EventArgs());

				return null;
			}
			return LoadLisCanals(lisLRDataReader, canalSet);
		}

		private WellLog LoadLisCanals(LRDataReader lisLRDataReader, IList<LisCanal> canalSet)
		{
			List<Depth> sourceDepths = new List<Depth>();

			int dataRecordCount = 0;
			// Cancellation is rethrown so LoadFile can stop. Any other failure ends reading at
			// that record and raises ErrorLoadDataBlock, and the observation is still built from
			// the frames already read.
			try
			{
				foreach (LRData dataRecord in lisLRDataReader.Specification.LRDataSet)
				{
					dataRecordCount++;
					lisLRDataReader.Read(dataRecord);

					//3
					LoadFrames(lisLRDataReader, canalSet, sourceDepths);

					if (DataBlockLoaded != null) DataBlockLoaded(this, new EventArgs());

					if (IsProcessCanceled) throw new CancelLongProcessException();
				}
			}
			catch (CancelLongProcessException)
			{
				throw new CancelLongProcessException();
			}
			catch (Exception)
			{
				if (ErrorLoadDataBlock != null) ErrorLoadDataBlock(this, new EventArgs());
			}

			// Depths and every canal are reversed together so each value keeps its depth.
			if (lisLRDataReader.Specification.Direction == RecordDirection.Up) ReverseData(sourceDepths, canalSet);

			//5 Создаем монотонную глубину
			if (IsProcessCanceled) throw new CancelLongProcessException();
			// The uncorrected depths are kept as the observation's SourceDepthSet, beside the
			// corrected DepthCanal.
			DepthCollection sourceDepthCanal = new DepthCollection(sourceDepths);
			DepthCollection depthCanal = CreateMonotoneDepthCanal(sourceDepthCanal);

			CreateDepthSetForCanals(lisLRDataReader.Specification.StepBetweenFrame, depthCanal, canalSet);

			if (DepthSetForCanalsCreated != null) DepthSetForCanalsCreated(this, new EventArgs());//5

			//6
			if (IsProcessCanceled) throw new CancelLongProcessException();
			return CreateObservation(lisLRDataReader.FileName, sourceDepthCanal, depthCanal, canalSet);
		}

		private void ReverseData(List<Depth> sourceDepths, IList<LisCanal> canalSet)
		{
			sourceDepths.Reverse();
			foreach (LisCanal lisCanal in canalSet)
			{
				lisCanal.Reverse();
				if (ReverseCanalValues != null) ReverseCanalValues(this, new EventArgs());
			}
		}

		private WellLog CreateObservation(string fileName, DepthCollection sourceDepthCanal, DepthCollection depthCanal, IList<LisCanal> canalSet)
		{
			// The log is named by the file name without its directory.
			WellLog observation = new WellLog(System.IO.Path.GetFileName(fileName));
			foreach (LisCanal lisCanal in canalSet)
			{
				Channel canal = lisCanal.CreateCanal();
				// Canals with fewer than two depths give null and are left out of the log.
				if (canal != null)
				{
					ObservationValidator.AddCanal(observation, canal);
				}
				if (IsProcessCanceled) throw new CancelLongProcessException();
			}

			//7
			observation.DepthCanal = depthCanal;
			observation.SourceDepthSet = sourceDepthCanal;

			if (ObservationLoaded != null) ObservationLoaded(this, new ObservationLoadedEventArgs(observation));//7
			return observation;
		}

		private static void LoadFrames(LRDataReader lisLRDataReader, IList<LisCanal> canalSet, IList<Depth> sourceDepths)
		{
			// Each frame adds one source depth and, for each canal, SampleCount value arrays in
			// sample order.
			foreach (LRDataFrame frame in lisLRDataReader.Frames)
			{
				sourceDepths.Add(frame.Depth);
				foreach (LisCanal lisCanal in canalSet)
				{
					for (uint sample = 0; sample < lisCanal.DataSpec.SampleCount; sample++)
					{
						lisCanal.AddValue(frame.GetValues(lisCanal.DataSpec, sample));
					}
				}
			}
		}

		private DepthCollection CreateMonotoneDepthCanal(DepthCollection sourceDepthCanal)
		{
			DepthsCorrection depthsCorrection = new DepthsCorrection(sourceDepthCanal);
			DepthsCorrectionResult result = depthsCorrection.AutoCorrection();
			// Handlers get the AutoCorrection result, while the caller gets the corrected depths.
			if (DepthsCorrection != null) DepthsCorrection(this, new DepthsCorrectionEventArgs(result));
			return depthsCorrection.ResultDepths;
		}


		private static void CreateDepthSetForCanals(Depth defaultStepBetweenFrame, DepthCollection depthCanal, IList<LisCanal> lisCanals)
		{
			//3 Создаем множество глубин отчетов канала данных
			//В этом множестве присутствует все значения глубины из набора данных,
			//в том числе и дублирующиеся
			Depth step = defaultStepBetweenFrame;
			//Особенности:
			//- значения глубин на один шаг короче данных,(одна из ошибок, порожденная непонятной
			//документацией)
			//- необходимо учесть, что один отчет может содержать несколько точек измерения

			for (int i = 0; i < depthCanal.Count; i++)
			{
				// The step is the gap to the next frame; the last frame reuses the previous gap,
				// or the specification's frame step when there is only one frame.
				if (i < depthCanal.Count - 1) step = depthCanal[i + 1] - depthCanal[i];
				foreach (LisCanal lisCanal in lisCanals)
				{
					// Samples within a frame are spread evenly over the step. Example: depths 100
					// and 102 with SampleCount 4 give a step of 0.5 and depths 100, 100.5, 101,
					// 101.5, 102, 102.5, 103, 103.5.
					Depth stepBetweenData = step / lisCanal.DataSpec.SampleCount;
					for (uint j = 0; j < lisCanal.DataSpec.SampleCount; j++)
					{
						lisCanal.AddDepth(depthCanal[i] + j * stepBetweenData);
					}
				}
			}
		}

		private List<LisCanal> CreateCanals(LRSpecification specification)
		{
			List<LisCanal> canalSet = new List<LisCanal>();
			foreach (DataSpec dataSpec in specification.DataSpecSet)
			{
				// Only loadable specs become canals; an empty list makes LoadObservation raise
				// NotLoadableCanals and return null.
				if (dataSpec.Loadable)
				{
					LisCanal canal = new LisCanal(dataSpec);
					canalSet.Add(canal);
				}
				if (IsProcessCanceled) throw new CancelLongProcessException();
			}
			return canalSet;
		}
	}
}
