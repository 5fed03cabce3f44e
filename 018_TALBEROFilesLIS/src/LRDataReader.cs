/*
 * Decodes LIS data records into depth frames. It opens the file read-only with shared read access.
 * The caller sets Specification, then calls Read for each data record, which pulls the record's
 * bytes through LRData.ReadData into a memory buffer. Frames get depths either from a depth
 * channel, one per frame, or from one depth at the record start stepped between frames. Frames
 * holds only the last record's frames, and Dispose clears them and closes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TALBERO.Base.Units;
using TALBERO.Data;

namespace TALBERO.Files.LIS
{
    internal class LRDataReader : IDisposable
    {
        private LRSpecification theSpecification;
        private FileStream stream;
        private List<LRDataFrame> theFrames;
        private Boolean disposed;

        internal LRDataReader(String fileName)
        {
            this.stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            this.theFrames = new List<LRDataFrame>();
        }

        internal String FileName => this.stream.Name;

        internal LRSpecification Specification
        {
            get => this.theSpecification;
            set => this.theSpecification = value;
        }

        internal List<LRDataFrame> Frames => this.theFrames;

        internal void Read(LRData dataBlock)
        {
            // Frames is cleared before the specification check, so a call that throws also leaves
            // it empty.
            this.theFrames.Clear();
            if (this.theSpecification == null)
            {
                throw new InvalidOperationException("theSpecification == null");
            }

            Byte[] buffer = dataBlock.ReadData(this.stream);
            using (MemoryStream memoryStream = new MemoryStream(buffer))
            {
                if (this.theSpecification.DepthOneOnRecord)
                {
                    this.LoadFramesWithOneDepth(memoryStream);
                }
                else
                {
                    this.LoadFramesWithDepthCanal(memoryStream);
                }
            }
        }

        private void LoadFramesWithDepthCanal(MemoryStream memoryStream)
        {
            // Only whole zones are decoded and shorter leftovers are ignored, e.g. a 100-byte
            // buffer with 24-byte zones yields 4 frames and leaves 4 bytes.
            UInt32 zoneLength = this.theSpecification.ZoneLength;
            // A missing or unknown unit symbol on the depth channel falls back to centimetres.
            LengthUnit depthMeasurementUnit = LengthUnits.GetUnitBySymbol(this.theSpecification.DepthCanal.Units) ?? LengthUnits.Centimeter;

            while (memoryStream.Position + zoneLength <= memoryStream.Length)
            {
                LRDataFrame lrDataFrame = new LRDataFrame();
                foreach (DataSpec dataSpec in this.theSpecification.DataSpecSet)
                {
                    // The depth channel is decoded even when not loadable because the frame's
                    // depth comes from it; its values are stored only if loadable.
                    if (dataSpec.Loadable || (dataSpec == this.theSpecification.DepthCanal))
                    {
                        Double[] parsedData = this.ParseData(dataSpec, memoryStream);
                        if (dataSpec.Loadable)
                        {
                            lrDataFrame.AddValue(dataSpec, parsedData);
                        }

                        if (dataSpec == this.theSpecification.DepthCanal)
                        {
                            // Only the first value is used as depth; an undefined value, already
                            // turned into NaN, marks the frame with IncorrectDepth.
                            if (!Double.IsNaN(parsedData[0]))
                            {
                                lrDataFrame.Depth = new Depth(parsedData[0], depthMeasurementUnit);
                            }
                            else
                            {
                                lrDataFrame.Depth = Depth.IncorrectDepth;
                            }
                        }
                    }
                    else
                    {
                        // Skipping |Size| bytes keeps the buffer aligned with the next channel.
                        memoryStream.Seek(Math.Abs(dataSpec.Size), SeekOrigin.Current);
                    }
                }
                theFrames.Add(lrDataFrame);
            }
        }

        private Double[] ParseData(DataSpec dataSpec, MemoryStream memoryStream)
        {
            BinaryReader reader = new BinaryReader(memoryStream);
            // Reads Count × SampleCount values, e.g. Size 16, DataSize 4 and SampleCount 2 give
            // Count 2, so 4 values of 4 bytes each.
            Double[] parsedData = new Double[dataSpec.Count * dataSpec.SampleCount];

            Int32 dataSize = DataConverter.DataSize((PresentationCode)dataSpec.PresentationCode);
            for (Int32 i = 0; i < dataSpec.Count * dataSpec.SampleCount; i++)
            {
                Byte[] data = reader.ReadBytes(dataSize);
                Single floatData = DataConverter.ToFloat(dataSpec.PresentationCode, data);

                // Values exactly equal to the specification's undefined marker become NaN; when
                // the marker itself is NaN, no value is replaced.
                if (!Single.IsNaN(this.theSpecification.UndefineValue) && (floatData == this.theSpecification.UndefineValue))
                {
                    parsedData[i] = Double.NaN;
                }
                else
                {
                    parsedData[i] = floatData;
                }
            }
            return parsedData;
        }

        private void LoadFramesWithOneDepth(MemoryStream memoryStream)
        {
            // The record begins with a single depth that is read before any frame data.
            Depth zoneDepth = this.ParseDepth(memoryStream);

            UInt32 zoneLength = this.theSpecification.ZoneLength;
            Depth stepBetweenFrame = this.theSpecification.StepBetweenFrame;
            while (memoryStream.Position + zoneLength <= memoryStream.Length)
            {
                LRDataFrame lrDataFrame = new LRDataFrame();
                foreach (DataSpec dataSpec in this.theSpecification.DataSpecSet)
                {
                    if (dataSpec.Loadable)
                    {
                        Double[] parsedData = this.ParseData(dataSpec, memoryStream);
                        lrDataFrame.AddValue(dataSpec, parsedData);
                    }
                    else
                    {
                        memoryStream.Seek(Math.Abs(dataSpec.Size), SeekOrigin.Current);
                    }
                }
                lrDataFrame.Depth = zoneDepth;
                // Each frame takes the current depth, which then moves one step: it decreases for
                // Up and increases for Down, e.g. start 1000 and step 10 going Down give 1000,
                // 1010, 1020. Any other direction keeps every frame at the start depth.
                if (this.theSpecification.Direction == RecordDirection.Up)
                {
                    zoneDepth -= stepBetweenFrame;
                }
                else if (this.theSpecification.Direction == RecordDirection.Down)
                {
                    zoneDepth += stepBetweenFrame;
                }

                this.theFrames.Add(lrDataFrame);
            }
        }

        private Depth ParseDepth(MemoryStream memoryStream)
        {
            BinaryReader reader = new BinaryReader(memoryStream);
            // The byte size and decoding of the depth come from the depth presentation code, and
            // its unit from DepthUnit.
            Int32 zoneDataSize = DataConverter.DataSize((PresentationCode)this.theSpecification.DepthPresentationCode);

            Byte[] data = reader.ReadBytes(zoneDataSize);
            Depth depth = new Depth();
            depth.SetValue(
                DataConverter.ToFloat(this.theSpecification.DepthPresentationCode, data),
                this.theSpecification.DepthUnit);
            return depth;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(Boolean disposing)
        {
            // Frames and the file are released only on explicit Dispose; the finalizer path just
            // marks the object disposed, and repeated calls do nothing.
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.theFrames.Clear();
                    this.stream.Close();
                }
            }
            this.disposed = true;
        }

        ~LRDataReader()
        {
            this.Dispose(false);
        }
    }
}
