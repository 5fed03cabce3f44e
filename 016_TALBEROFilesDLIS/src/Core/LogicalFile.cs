/*
 * Sorts parsed logical records into typed collections in one pass over the list. Explicitly
 * formatted records are routed by record type and, for origin, static, script and reserved types,
 * also by set type, and each object in them becomes a CHANNL, AXIS, FRAME, ORIGIN, static
 * parameter, equipment, tool, zone, message, comment or absent-value entry. CHANNL objects are
 * built with the axis and origin lists and FRAME objects with the channel list, which at that
 * moment hold entries from earlier records only. FDATA records are attached to frames already
 * built, so frame data that comes before its FRAME record is not attached.
 */
using System.Collections.Generic;

namespace TALBERO.Files.DLIS.Core
{
    public class LogicalFile
    {
        /// <summary>
        /// Returns the DataFileParameters created with this object; nothing in this class sets its
        /// contents.
        /// </summary>
        public TALBERO.Reading.Templates.DataFileParameters Parameters
        {
            get { return parameters; }
        }


        public string FileName { get; set; }

        private IList<ORIGIN> origins = new List<ORIGIN>();
        public IList<ORIGIN> Origins { get { return origins; } }

        /// <summary>
        /// Filled from CHANNL records and handed to each FRAME, so a frame sees only the channels
        /// read before it.
        /// </summary>
        private IList<CHANNL> channl = new List<CHANNL>();
        private IList<AXIS> axis = new List<AXIS>();
        public IList<AXIS> AXIS { get { return axis; } }

        private IList<StaticParameter> parametr = new List<StaticParameter>();
        public IList<StaticParameter> PARAMETER { get { return parametr; } }

        private IList<StaticEquipment> equipment = new List<StaticEquipment>();
        public IList<StaticEquipment> EQUIPMENT { get { return equipment; } }

        private IList<StaticTool> tool = new List<StaticTool>();
        public IList<StaticTool> TOOL { get { return tool; } }

        private IList<StaticZone> zoom = new List<StaticZone>();
        public IList<StaticZone> ZONE { get { return zoom; } }

        private IList<LRMessage> message = new List<LRMessage>();
        public IList<LRMessage> Message { get { return message; } }

        private IList<LRComment> comment = new List<LRComment>();
        public IList<LRComment> Comments { get { return comment; } }

        private IList<LRAbsentValue> absent = new List<LRAbsentValue>();
        public IList<LRAbsentValue> AbsentValues { get { return absent; } }


        private IList<FRAME> frames = new List<FRAME>();
        public IList<FRAME> Frames { get { return frames; } }

        public IList<CHANNL> CHANNL{ get{return channl;} }


        private TALBERO.Reading.Templates.DataFileParameters parameters = new TALBERO.Reading.Templates.DataFileParameters();

        public LogicalFile() { }


        /// <summary>
        /// Reads the frame name from the first segment's stream, two bytes past the body start, and
        /// adds the record to the first frame with that name, growing the frame's Length by the
        /// record's Length. A record whose name matches no frame is dropped.
        /// </summary>
        private void AddFDATAinFrame(LogicalRecord LR)
        {
            Segment seg = LR.Segments[0];
            System.IO.Stream reader=seg.reader;
            // Moves the segment's stream, which is left after the name rather than where it was.
            reader.Position = seg.StartBody + 2;
            string name = Types.ReadIDENT(reader);
            foreach (FRAME frame in Frames)
            {
                if (frame.Name == name)
                {
                    frame.Data.Add(LR);
                    frame.Length = frame.Length + LR.Length;//добавление длин сегментов
                    return;
                }
            }

        }



        /// <summary>
        /// Null records counts as an empty list and leaves every collection empty. Within one
        /// record, objects are added in their stored order.
        /// </summary>
        public LogicalFile(IList<LogicalRecord> records, string fileName)
        {
            this.FileName = fileName;
            if (records == null) { records = new List<LogicalRecord>(); }

            for (int i = 0; i < records.Count; i++)
            {
                LogicalRecord LR = records[i];

                // The branches are tried in order and the first match wins; an EFLR matching none
                // is ignored.
                if (LR.FormatLR == Format.EFLR)
                {
                    if (LR.LRType == LRType.CHANNL)
                    {
                        for (int l = 0; l < LR.OBJECTS.Count; l++)
                        {
                            // Passes the axis and origin lists themselves, as filled so far.
                            channl.Add(new CHANNL(LR.OBJECTS[l], this.axis, this.origins));
                        }
                    }
                    else if (LR.LRType == LRType.AXIS)
                    {
                        for (int l = 0; l < LR.OBJECTS.Count; l++)
                        {
                            axis.Add(new AXIS(LR.OBJECTS[l]));
                        }
                    }
                    else if (LR.LRType == LRType.FRAME)
                    {
                        for (int l = 0; l < LR.OBJECTS.Count; l++)
                        {
                            frames.Add(new FRAME(LR.OBJECTS[l], this.channl));
                        }
                    }
                    else if (LR.LRType == LRType.OLR && LR.SetTypeToString == DlisIdentifierResource.ORIGIN)
                    {
                        for (int l = 0; l < LR.OBJECTS.Count; l++)
                        {
                            origins.Add(new ORIGIN(LR.OBJECTS[l]));
                        }
                    }
                    else if (LR.LRType == LRType.STATIC && LR.SetTypeToString == DlisIdentifierResource.PARAMETER)
                    {
                        for (int l = 0; l < LR.OBJECTS.Count; l++)
                        {
                            parametr.Add(new StaticParameter(LR.OBJECTS[l]));
                        }
                    }
                    else if (LR.LRType == LRType.STATIC && LR.SetTypeToString == DlisIdentifierResource.EQUIPMENT)
                    {
                        for (int l = 0; l < LR.OBJECTS.Count; l++)
                        {
                            equipment.Add(new StaticEquipment(LR.OBJECTS[l]));
                        }
                    }
                    else if (LR.LRType == LRType.STATIC && LR.SetTypeToString == DlisIdentifierResource.TOOL)
                    {
                        for (int l = 0; l < LR.OBJECTS.Count; l++)
                        {
                            tool.Add(new StaticTool(LR.OBJECTS[l]));
                        }
                    }
                    else if (LR.LRType == LRType.STATIC && LR.SetTypeToString == DlisIdentifierResource.ZONE)
                    {
                        for (int l = 0; l < LR.OBJECTS.Count; l++)
                        {
                            zoom.Add(new StaticZone(LR.OBJECTS[l]));
                        }
                    }
                    else if (LR.LRType == LRType.SCRIPT && LR.SetTypeToString == DlisIdentifierResource.MESSAGE)
                    {
                        for (int l = 0; l < LR.OBJECTS.Count; l++)
                        {
                            message.Add(new LRMessage(LR.OBJECTS[l]));
                        }
                    }
                    else if (LR.LRType == LRType.SCRIPT && LR.SetTypeToString == DlisIdentifierResource.COMMENT)
                    {
                        for (int l = 0; l < LR.OBJECTS.Count; l++)
                        {
                            comment.Add(new LRComment(LR.OBJECTS[l]));
                        }
                    }
                    else if (LR.LRType == LRType.Reserved && LR.SetTypeToString == "440-DFSREB")
                    {
                        for (int l = 0; l < LR.OBJECTS.Count; l++)
                        {
                            absent.Add(new LRAbsentValue(LR.OBJECTS[l]));
                        }
                    }

                }
                else if (LR.LRType == LRType.FDATA)
                {
                    AddFDATAinFrame(LR);
                }
            }
        }
    }
}
