/*
 * Writes the process's channels to a DLIS file as one logical file holding a single frame.
 * DoExport builds the file's parameters and channel list, with a depth index channel first and one
 * CHANNL per exported channel, then opens a DlisSaver and hands it to WriteData or
 * WriteDataByStep. Both writers go from the bottom of the depth interval upward, calling Nextdepth
 * once per row and then AddCanalValue for each channel in Canals order, so that order must match
 * the channel list built in DoExport. Progress advances through IncrementStep, and cancellation is
 * checked after each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.Files.DLIS.Core;
using TALBERO.Writing;
using TALBERO.Writing.ParametersExport;

namespace TALBERO.Files.DLIS.Export
{
    public class ExportDlis : ExportProcess
    {
        /// <summary>
        /// Функция принимает канал, возвращает истину если канал подходит. 
        /// Поумолчанию берёт истину для всех каналов.
        /// </summary>
        protected override Func<Channel, bool> Predicate
        {
            get
            {
                return canal => true;
            }
        }


        /// <summary>
        /// Имя этой операции
        /// </summary>
        public ExportDlis() : base(DLISResources.ExportDlis) { }

        /// <summary>
        /// Префомированное описание формата
        /// </summary>
        public override string Filter
        {
            get { return DLISResources.FormatDescription + IdentifierResource.ExtensionsFilter; }
        }

        /// <summary>
        /// Экспортирует листовую диаграмму в указанный файл
        /// </summary>
        protected override void DoExport()
        {
            CurrentOperation = DLISResources.DataWriting;

            // Создание файла
            List<LogicalFile> LogicalFileList = new List<LogicalFile>();
            LogicalFile lf = new LogicalFile();
            // Every exported channel and the saver use the same single-precision float code.
            Dlistype type = Dlistype.FSINGL;

            StaticParameter par;
            foreach (var param in ExportedParameters)
            {
                par = new StaticParameter(param.Name, param.Value, param.Units, param.Description);
                lf.PARAMETER.Add(par);
            }

            CHANNL channel;
            {
                // The depth index channel goes first in the channel list, with one value in metres
                // per row.
                CHANNL ch_index = new CHANNL(
                        DlisIdentifierResource.INDEX,
                        DlisUnits.ToString(Base.Units.LengthUnits.Meter),
                        IdentifierResource.Depth,
                        1,
                        Dlistype.FSINGL);

                lf.CHANNL.Add(ch_index);

                int ValueCount;

                foreach (Channel canal in Canals) // Заполнение  канала
                {
                    // Channels that are neither Channel2D nor Curve are declared with 0 values per
                    // row, and the writers add no values for them.
                    ValueCount = 0;

                    if (canal is Channel2D)
                    {
                        ValueCount = (canal as Channel2D).SampleCount;
                    }
                    else if (canal is Curve)
                    {
                        ValueCount = 1;
                    }

                    channel = new CHANNL(canal.Name, canal.Units, canal.Description, ValueCount, type);

                    lf.CHANNL.Add(channel);
                }

                {
                    FRAME frame;
                    // The frame spacing is the negative step in metres because rows are written
                    // from the bottom depth upward.
                    frame = new FRAME(Step.ToString() + DlisUnits.ToString(Base.Units.LengthUnits.Meter), lf.CHANNL, (float)(-1 * Step.Meter));
                    lf.Frames.Add(frame);
                    LogicalFileList.Add(lf);

                    // The saver is disposed (its file closed) also when the write throws,
                    // including the cancel exception.
                    using (TALBERO.Files.DLIS.Core.Output.DlisSaver Saver = new TALBERO.Files.DLIS.Core.Output.DlisSaver(LogicalFileList, FileName))
                    {
                        Saver.Type = type;

                        IncrementStep();

                        // StepByData selects writing at the first channel's own depth samples;
                        // otherwise depths are generated at a fixed step.
                        if (StepByData == true)
                        {
                            WriteData(Saver);
                        }
                        else
                        {
                            WriteDataByStep(Saver);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Записывает данные в файл по шагу.
        /// </summary>
        /// <param name="Saver">Saver.</param>
        private void WriteDataByStep(Core.Output.DlisSaver Saver)
        {
            // Starts at the bottom and moves up by Step until the depth passes the top, taking
            // nearest samples for 2D channels and interpolated values for curves.
            Depth depth = DepthInterval.Bottom;

            while (depth >= DepthInterval.Top)
            {
                Saver.Nextdepth(depth.Meter);

                foreach (Channel canal in Canals)  // Заполнение  канала.
                {
                    if (canal is Channel2D)
                    {
                        Saver.AddCanalValue((canal as Channel2D).GetNearestValuesAtDepth(depth));
                    }
                    else if (canal is Curve)
                    {
                        Saver.AddCanalValue((canal as Curve).GetInterpolateValueAtDepth(depth));
                    }
                }

                depth -= Step;

                if (IsCanceled)
                {
                    NotificationProcess.RaiseCancelException();
                }

                IncrementStep();
            }
        }

        /// <summary>
        /// Записывает данные в файл.
        /// </summary>
        /// <param name="Saver">Saver.</param>
        void WriteData(Core.Output.DlisSaver Saver)
        {
            // Row indices come from the first channel's depth set and are used for every channel,
            // so all channels are taken to share that depth grid.
            DepthCollection depths = Canals.First().DepthSet;
            int startIndex = depths.FindNearestDepthIndex(this.DepthInterval.Top);
            int endIndex = depths.FindNearestDepthIndex(this.DepthInterval.Bottom);

            for (int i = endIndex; i >= startIndex; i--)
            {
                Saver.Nextdepth(depths[i].Meter);

                foreach (Channel canal in this.Canals)  // Заполнение  канала.
                {
                    if (canal is Channel2D)
                    {
                        Saver.AddCanalValue((canal as Channel2D).GetSamples(i));
                    }
                    else if (canal is Curve)
                    {
                        Saver.AddCanalValue((canal as Curve).GetValue(i));
                    }
                }

                if (IsCanceled)
                {
                    NotificationProcess.RaiseCancelException();
                }

                IncrementStep();
            }
        }

        /// <summary>
        /// Приблизительное количество шагов в операции записи dlis
        /// </summary>
        /// <returns>The max steps count.</returns>
        protected override int EstimateMaxStepsCount()
        {
            // Number of step-sized rows in the interval plus one, plus three more steps, for
            // example a 100 m interval at a 0.5 m step gives 201 + 3 = 204.
            int i = Convert.ToInt32(DepthInterval.Length / Step) + 1;
            return i + 3;
        }
    }
}
