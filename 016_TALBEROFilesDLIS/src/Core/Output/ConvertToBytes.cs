/*
 * Serializes a logical file into DLIS visible records. Each part is built as a list of Component
 * objects, turned into bytes, wrapped in logical record segments and packed into visible records:
 * the file header, origin, parameter, channel and frame sets. Every set follows one pattern: a SET
 * component, a template of ATTRIB components, then for each object an OBJECT name followed by one
 * value component per template attribute, matched by position. ComponentsToSegments splits long
 * component lists between whole components, and SegmentsToVisibleRecords groups segments under
 * 4-byte headers. VisibleRecords runs these steps in a fixed order and concatenates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TALBERO.Base;


namespace TALBERO.Files.DLIS.Core.Output
{
    static class ConvertToBytes
    {
        /// <summary>
        /// Origin passed to every OBNAME built here, so the channel names listed in a frame's
        /// CHANNELS attribute carry the same origin as the channel objects themselves.
        /// </summary>
        const int DefaultOrigin = 10;
        /// <summary>
        /// .NET's ASCII encoding writes one byte per character and turns each character outside
        /// 7-bit ASCII into '?'. A null text throws.
        /// </summary>
        public static byte[] String(string text)
        {
            return Encoding.ASCII.GetBytes(text);
        }

        /// <summary>
        /// One-byte array holding the enum's numeric value, used where a component carries a
        /// representation code.
        /// </summary>
        public static byte[] DlisTypeToBytes(Dlistype type)
        {
            var res = new byte[1];
            res[0] = (byte)type;
            return res;
        }

        /// <summary>
        /// Concatenates the arrays in list order. A first pass sums the lengths so the result is
        /// allocated once, and a second pass copies each array at the running offset. An empty list
        /// gives an empty array. Example: {1,2} and {3} give {1,2,3}.
        /// </summary>
        public static byte[] ListBytesToArrayBytes(IList<byte[]> ListBytes)
        {
            var size = 0;
            foreach (byte[] b in ListBytes)
                size += b.Length;

            var res = new byte[size];

            int count = 0;
            foreach (byte[] b in ListBytes)
            {
                b.CopyTo(res, count);
                count += b.Length;
            }
            return res;

        }

        /// <summary>
        /// Writes the descriptor first, then only the fields whose descriptor flags are set, in a
        /// fixed order per role. SET writes type then name, OBJECT writes the name's byte pieces,
        /// and ATTRIB writes label, count, representation code, units, then value. Any other role
        /// writes the descriptor alone.
        /// </summary>
        private static byte[] ComponentToBytes(Component component)
        {
            IList<byte[]> lbytes = new List<byte[]>();

            lbytes.Add(component.Descriptor.ToBytes());

            if (component.Descriptor.role == Role.SET)
            {
                if (component.Descriptor.T)
                    lbytes.Add(component.Type.ToBytes());
                if (component.Descriptor.N)
                    lbytes.Add(component.Name.ToBytes());
            }
            else
                if (component.Descriptor.role == Role.OBJECT)
                {
                    if (component.Descriptor.N)
                        lbytes.AddRange(component.Objname.ToListBytes());
                }
                else
                    if (component.Descriptor.role == Role.ATTRIB)
                    {
                        if (component.Descriptor.L)
                            lbytes.Add(component.Lable.ToBytes());
                        if (component.Descriptor.C)
                            lbytes.Add(component.Count.ToBytes());
                        if (component.Descriptor.R)
                            lbytes.Add(DlisTypeToBytes(component.Representation_Code));
                        if (component.Descriptor.U)
                            lbytes.Add(component.Units.ToBytes());
                        if (component.Descriptor.V)
                            lbytes.Add(component.valueBytes);
                    }
            return ListBytesToArrayBytes(lbytes);
        }

        /// <summary>
        /// Serializes each component with ComponentToBytes and joins the results in list order, so
        /// set, template, objects and values keep the order in which they were added.
        /// </summary>
        private static byte[] ComponentsToBytes(IList<Component> Components)
        {

            IList<byte[]> lbytes = new List<byte[]>();
            int size=0;
            foreach (Component component in Components)
            {
                byte[] numbers = ComponentToBytes(component);
                size += numbers.Length;
                lbytes.Add(numbers);
            }
            return ListBytesToArrayBytes(lbytes);
        }

        /// <summary>
        /// Builds the file-header set: a typed SET, a two-attribute ASCII template, and one object
        /// named from DefaultOrigin, 0 and "1". Two values from Resources follow, matched to the
        /// template by position.
        /// </summary>
        static byte[] FileHeader()
        {
            IList<Component> listcomponent = new List<Component>();
            Component set_fileheader = Component.SET_T(Resources.FILEHEADER);
            listcomponent.Add(set_fileheader);

            Component attrib_SequenceNumber = Component.ATRIB_LR(DlisIdentifierResource.SEQUENCENUMBER, Dlistype.ASCII);
            listcomponent.Add(attrib_SequenceNumber);
            attrib_SequenceNumber = Component.ATRIB_LR(DlisIdentifierResource.ID, Dlistype.ASCII);
            listcomponent.Add(attrib_SequenceNumber);


            var obname = new OBNAME(DefaultOrigin, 0, "1");
            listcomponent.Add(Component.OBJECT_N(obname));
            Component attribval;

            // Values follow the template order: sequence number first, then ID.
            var seqnumber = new ASCII(Resources.SequenceNumber);
            attribval = Component.ATRIB_V(seqnumber.ToBytes());
            listcomponent.Add(attribval);

            seqnumber = new ASCII(Resources.ID);
            attribval = Component.ATRIB_V(seqnumber.ToBytes());
            listcomponent.Add(attribval);
            return ComponentsToBytes(listcomponent);
        }

        /// <summary>
        /// Builds the origin set with a twenty-attribute template and one object named from "7".
        /// Each value component below fills the template slot at the same position, so adding,
        /// removing or reordering a template attribute needs the same change among the values.
        /// </summary>
        static byte[] Origin()
        {
            IList<Component> listcomponent = new List<Component>();
            Component set_order = Component.SET_TN(Resources.ORIGIN, "0");
            listcomponent.Add(set_order);

            Component attrib_FILEID = Component.ATRIB_LR(DlisIdentifierResource.FILEID, Dlistype.ASCII);
            listcomponent.Add(attrib_FILEID);
            Component attrib_FILESETNAME = Component.ATRIB_LR(DlisIdentifierResource.FILESETNAME, Dlistype.IDENT);
            listcomponent.Add(attrib_FILESETNAME);
            Component attrib_FILESETNUMBER = Component.ATRIB_LR(DlisIdentifierResource.FILESETNUMBER, Dlistype.UVARI);
            listcomponent.Add(attrib_FILESETNUMBER);

            Component attrib_FILENUMBER = Component.ATRIB_LR(DlisIdentifierResource.FILENUMBER, Dlistype.UVARI);
            listcomponent.Add(attrib_FILENUMBER);


            Component attrib_FILETYPE = Component.ATRIB_LR(DlisIdentifierResource.FILETYPE, Dlistype.IDENT);
            listcomponent.Add(attrib_FILETYPE);

            Component attrib_PRODUCT = Component.ATRIB_LR(DlisIdentifierResource.PRODUCT, Dlistype.ASCII);
            listcomponent.Add(attrib_PRODUCT);


            Component attrib_VERSION = Component.ATRIB_LR(DlisIdentifierResource.VERSION, Dlistype.ASCII);
            listcomponent.Add(attrib_VERSION);


            Component attrib_PROGRAMS = Component.ATRIB_LR(DlisIdentifierResource.PROGRAMS, Dlistype.ASCII);
            listcomponent.Add(attrib_PROGRAMS);


            Component attrib_CREATIONTIME = Component.ATRIB_LR(DlisIdentifierResource.CREATIONTIME, Dlistype.DTIME);
            listcomponent.Add(attrib_CREATIONTIME);


            Component attrib_ORDERNUMBER = Component.ATRIB_LR(DlisIdentifierResource.ORDERNUMBER, Dlistype.ASCII);
            listcomponent.Add(attrib_ORDERNUMBER);


            Component attrib_DESCENTNUMBER = Component.ATRIB_L(DlisIdentifierResource.DESCENTNUMBER);
            listcomponent.Add(attrib_DESCENTNUMBER);


            Component attrib_RUNNUMBER = Component.ATRIB_L(DlisIdentifierResource.RUNNUMBER);
            listcomponent.Add(attrib_RUNNUMBER);

            Component attrib_WELLID = Component.ATRIB_L(DlisIdentifierResource.WELLID);
            listcomponent.Add(attrib_WELLID);


            Component attrib_WELLNAME = Component.ATRIB_LR(DlisIdentifierResource.WELLNAME, Dlistype.ASCII);
            listcomponent.Add(attrib_WELLNAME);


            Component attrib_FIELDNAME = Component.ATRIB_LR(DlisIdentifierResource.FIELDNAME, Dlistype.ASCII);
            listcomponent.Add(attrib_FIELDNAME);


            Component attrib_PRODUCERCODE = Component.ATRIB_LR(DlisIdentifierResource.PRODUCERCODE, Dlistype.UNORM);
            listcomponent.Add(attrib_PRODUCERCODE);


            Component attrib_PRODUCERNAME = Component.ATRIB_LR(DlisIdentifierResource.PRODUCERNAME, Dlistype.ASCII);
            listcomponent.Add(attrib_PRODUCERNAME);


            Component attrib_COMPANY = Component.ATRIB_LR(DlisIdentifierResource.COMPANY, Dlistype.ASCII);
            listcomponent.Add(attrib_COMPANY);


            Component attrib_NAMESPACENAME = Component.ATRIB_LR(DlisIdentifierResource.NAMESPACENAME, Dlistype.IDENT);
            listcomponent.Add(attrib_NAMESPACENAME);


            Component attrib_NAMESPACEVERSION = Component.ATRIB_LR(DlisIdentifierResource.NAMESPACEVERSION, Dlistype.UVARI);
            listcomponent.Add(attrib_NAMESPACEVERSION);


            var obname = new OBNAME(DefaultOrigin, 0, "7");
            listcomponent.Add(Component.OBJECT_N(obname));
            Component attribval;

            // Values start here and map one to one onto the template: FILEID, FILESETNAME,
            // FILESETNUMBER and onward.
            var attrib_FILEID_v = new ASCII(Resources.FILEID);
            attribval = Component.ATRIB_V(attrib_FILEID_v.ToBytes());
            listcomponent.Add(attribval);

            attribval = Component.ATRIB_V(new IDENT(Resources.FILESETNAME).ToBytes());
            listcomponent.Add(attribval);


            // A new Random per call gives a file set number from 30000 to 39998, since Next
            // excludes its upper bound, so this value can differ between calls.
            Random rnd = new Random();
            attribval = Component.ATRIB_V(new UVARI(rnd.Next(30000, 39999)).ToBytes());
            listcomponent.Add(attribval);


            // FILENUMBER is fixed at 1.
            attribval = Component.ATRIB_V(new UVARI(1).ToBytes());
            listcomponent.Add(attribval);


            attribval = Component.ATRIB_V(new IDENT(Resources.FILETYPE).ToBytes());
            listcomponent.Add(attribval);


            attribval = Component.ATRIB_V(new ASCII(Resources.PRODUCT).ToBytes());
            listcomponent.Add(attribval);


            // VERSION slot, written as fixed text.
            attribval = Component.ATRIB_V(new ASCII("0.1").ToBytes());
            listcomponent.Add(attribval);


            attribval = Component.ATRIB_V(new ASCII(Resources.PROGRAMS).ToBytes());
            listcomponent.Add(attribval);

            // CREATIONTIME uses the local clock (DateTime.Now), not UTC.
            attribval = Component.ATRIB_V(new DTIME(DateTime.Now).ToBytes());
            listcomponent.Add(attribval);

            // Absent values for ORDERNUMBER, DESCENTNUMBER, RUNNUMBER and WELLID. Each ABSATR
            // still takes one template slot, keeping later values aligned.
            attribval = Component.ABSATR();
            listcomponent.Add(attribval);

            attribval = Component.ABSATR();
            listcomponent.Add(attribval);

            attribval = Component.ABSATR();
            listcomponent.Add(attribval);

            attribval = Component.ABSATR();
            listcomponent.Add(attribval);

            // WELLNAME gets Resources.Space, then FIELDNAME gets its resource value.
            attribval = Component.ATRIB_V(new ASCII(Resources.Space).ToBytes());
            listcomponent.Add(attribval);

            attribval = Component.ATRIB_V(new ASCII(Resources.FIELDNAME).ToBytes());
            listcomponent.Add(attribval);

            // Absent PRODUCERCODE.
            attribval = Component.ABSATR();
            listcomponent.Add(attribval);

            attribval = Component.ATRIB_V(new ASCII(Resources.PRODUCERNAME).ToBytes());
            listcomponent.Add(attribval);

            // Absent COMPANY. The last two values fill NAMESPACENAME and NAMESPACEVERSION (0).
            attribval = Component.ABSATR();
            listcomponent.Add(attribval);

            attribval = Component.ATRIB_V(new IDENT(Resources.Space).ToBytes());
            listcomponent.Add(attribval);

            attribval = Component.ATRIB_V(new UVARI(0).ToBytes());
            listcomponent.Add(attribval);
            return ComponentsToBytes(listcomponent);
        }

        /// <summary>
        /// Concatenates each value's encoding in list order, forming a multi-element attribute
        /// value.
        /// </summary>
        static byte[] UVARIsToBytes(IList<UVARI> values)
        {
            IList<byte[]> lbytes = new List<byte[]>();
            foreach (UVARI value in values)
            {
                lbytes.Add(value.ToBytes());
            }
            return ListBytesToArrayBytes(lbytes);
        }

        /// <summary>
        /// Returns components rather than bytes so ComponentsToSegments can split a large parameter
        /// set between whole components. The template is LONGNAME, DIMENSION, VALUES, and each
        /// parameter then adds its object name and three values in that order.
        /// </summary>
        static IList<Component> Parameter(IList<StaticParameter> parameters)
        {
            IList<Component> lcomponent = new List<Component>();
            Component set_parameter= Component.SET_T(DlisIdentifierResource.PARAMETER);
            lcomponent.Add(set_parameter);

            Component attrib_LONGNAME = Component.ATRIB_LR(DlisIdentifierResource.LONGNAME, Dlistype.ASCII);
            lcomponent.Add(attrib_LONGNAME);

            Component attrib_DIMENSION = Component.ATRIB_LR(DlisIdentifierResource.DIMENSION, Dlistype.UVARI);
            lcomponent.Add(attrib_DIMENSION);

            Component attrib_VALUES = Component.ATRIB_LR(DlisIdentifierResource.VALUES, Dlistype.ASCII);
            lcomponent.Add(attrib_VALUES);
            
            foreach (StaticParameter param in parameters)
            {
                var obname = new OBNAME(DefaultOrigin, 0, param.Name);
                lcomponent.Add(Component.OBJECT_N(obname));

                Component attribval;

                // A null or empty long name becomes an absent value, which keeps its slot so
                // DIMENSION and VALUES stay aligned.
                if (!string.IsNullOrEmpty(param.LONGNAME))
                {
                    var attrib_FILEID_v = new ASCII(param.LONGNAME);
                    attribval = Component.ATRIB_V(attrib_FILEID_v.ToBytes());
                }
                else
                    attribval = Component.ABSATR();
                lcomponent.Add(attribval);


                // DIMENSION is always 1 because only one value is written below.
                var attrisLR = new UVARI(1);
                attribval = Component.ATRIB_V(attrisLR.ToBytes());
                lcomponent.Add(attribval);

                // Only VALUES[0] is written, as the text of its ToString(). An empty VALUES list
                // throws here.
                var attribV = new ASCII(param.VALUES[0].Value.ToString());
                attribval = Component.ATRIB_V(attribV.ToBytes());
                // Units are attached to the value component itself by setting its U flag, so
                // ComponentToBytes writes them just before the value bytes.
                if (!string.IsNullOrEmpty(param.Units))
                {
                    attribval.Descriptor.U = true;
                    attribval.Units = new UNITS(param.Units);
                }
                lcomponent.Add(attribval);

               
            }
            return lcomponent;

        }

        /// <summary>
        /// Like Parameter, returns components for segmenting. The template has six attributes, each
        /// with count 1. Every channel object then supplies six values in the same order: long
        /// name, units, representation code, dimension, element limit and properties.
        /// </summary>
        static IList<Component> Channel(IList<CHANNL> Chanels)
        {
            IList<Component> lcomponent = new List<Component>();
            Component set_channel = Component.SET_T(DlisIdentifierResource.CHANNEL);
            lcomponent.Add(set_channel);

            Component attrib_LONGNAME = Component.ATRIB_LCR(DlisIdentifierResource.LONGNAME, 1, Dlistype.ASCII);
            lcomponent.Add(attrib_LONGNAME);
            Component attrib_UNITS = Component.ATRIB_LCR(DlisIdentifierResource.UNITS, 1, Dlistype.UNITS);
            lcomponent.Add(attrib_UNITS);
            Component attrib_REPRESENTATIONCODE = Component.ATRIB_LCR(DlisIdentifierResource.REPRESENTATIONCODE, 1, Dlistype.USHORT);
            lcomponent.Add(attrib_REPRESENTATIONCODE);
            Component attrib_DIMENSION = Component.ATRIB_LCR(DlisIdentifierResource.DIMENSION, 1, Dlistype.UVARI);
            lcomponent.Add(attrib_DIMENSION);
            Component attrib_ELEMENTLIMIT = Component.ATRIB_LCR(DlisIdentifierResource.ELEMENTLIMIT, 1, Dlistype.UVARI);
            lcomponent.Add(attrib_ELEMENTLIMIT);

            Component attrib_PROPERTIES = Component.ATRIB_LCR(DlisIdentifierResource.PROPERTIES, 1, Dlistype.IDENT);
            lcomponent.Add(attrib_PROPERTIES);

            // Gives each channel a copy number equal to how many earlier channels share its name.
            // Example: names A, B, A get 0, 0, 1. This changes the caller's CHANNL objects, and it
            // runs before the write loop because that loop reads chan.Name.
            for (int i = 0; i < Chanels.Count; i++)
            {
                var curchan = Chanels[i];
                byte copynom = 0;
                for (int j = 0; j < Chanels.Count && j < i; j++)
                {
                    var prevchan = Chanels[j];
                    if (curchan.Name == prevchan.Name)
                        copynom++;
                }
                curchan.Objname.CopyNumber = copynom;
            }
            foreach (CHANNL chan in Chanels)
            {

                // chan.Name already ends with the copy number set above (OBNAME.Name appends it),
                // so the name is written with copy 0, as the frame refers to its channels.
                var obname = new OBNAME(DefaultOrigin, 0, chan.Name);
                lcomponent.Add(Component.OBJECT_N(obname));

                Component attribval;


                if (!string.IsNullOrEmpty(chan.LONGNAME))
                {
                    var attrib_LONGNAME_v = new ASCII(chan.LONGNAME);
                    attribval = Component.ATRIB_V(attrib_LONGNAME_v.ToBytes());
                }
                else
                    attribval = Component.ABSATR();
                lcomponent.Add(attribval);


                if (!string.IsNullOrEmpty(chan.UNITS))
                {
                    var attrib_UNITS_v = new UNITS(chan.UNITS);
                    attribval = Component.ATRIB_V(attrib_UNITS_v.ToBytes());
                }
                else
                    attribval = Component.ABSATR();
                lcomponent.Add(attribval);


                // The representation code is written as one raw byte, matching the USHORT template
                // entry.
                attribval = Component.ATRIB_V(new byte[] { chan.REPRESENTATIONCODE });
                lcomponent.Add(attribval);


                var attrib_DIMENSION_v = new List<UVARI>();

                // A single dimension is written as one UVARI under the template's count of 1.
                // Otherwise ATRIB_CV sets the count to the number of dimensions and concatenates
                // them. Example: DIMENSION {3, 4} gives count 2 with two UVARIs.
                if (chan.DIMENSION.Count == 1)
                {
                    attribval = Component.ATRIB_V(new UVARI(chan.DIMENSION[0]).ToBytes());
                    lcomponent.Add(attribval);
                }
                else
                {
                    for (int j = 0; j < chan.DIMENSION.Count; j++)
                    {
                        attrib_DIMENSION_v.Add(new UVARI(chan.DIMENSION[j]));
                    }

                    attribval = Component.ATRIB_CV(attrib_DIMENSION_v.Count, UVARIsToBytes(attrib_DIMENSION_v));
                    lcomponent.Add(attribval);
                }
                // The same dimension component is added a second time, so the ELEMENTLIMIT slot
                // carries the same value as DIMENSION.
                lcomponent.Add(attribval);

                // PROPERTIES is always absent.
                attribval = Component.ABSATR();
                lcomponent.Add(attribval);

            }
            return lcomponent;
        }

        /// <summary>
        /// Joins each name's byte pieces into one value, used for a frame's CHANNELS list.
        /// </summary>
        static byte[] OBNAMEsToBytses(IList<OBNAME> values)
        {
            IList<byte[]> lbytes = new List<byte[]>();
            foreach (OBNAME name in values)
            {
                lbytes.AddRange(name.ToListBytes());
            }
            return ListBytesToArrayBytes(lbytes);
        }

        /// <summary>
        /// Returns bytes, not components, so VisibleRecords writes all frames in a single segment.
        /// The template is CHANNELS, INDEXTYPE, DIRECTION, SPACING (with units "m") and ENCRYPTED.
        /// </summary>
        static byte[] Frame(IList<FRAME> Frames)
        {
            IList<Component> listcomponent = new List<Component>();
            Component set_frame = Component.SET_T(DlisIdentifierResource.FRAME);
            listcomponent.Add(set_frame);

            Component attrib_CHANNELS = Component.ATRIB_LCR(DlisIdentifierResource.CHANNELS,1, Dlistype.OBNAME);
            listcomponent.Add(attrib_CHANNELS);

            Component attrib_INDEXTYPE = Component.ATRIB_LCR(DlisIdentifierResource.INDEXTYPE, 1, Dlistype.IDENT);
            listcomponent.Add(attrib_INDEXTYPE);

            Component attrib_DIRECTION = Component.ATRIB_LCR(DlisIdentifierResource.DIRECTION, 1, Dlistype.IDENT);
            listcomponent.Add(attrib_DIRECTION);

            Component attrib_SPACING = Component.ATRIB_LCRU(DlisIdentifierResource.SPACING, 1, Dlistype.VSINGL,"m");
            listcomponent.Add(attrib_SPACING);

            Component attrib_ENCRYPTED = Component.ATRIB_LCR(DlisIdentifierResource.ENCRYPTED,1, Dlistype.USHORT);
            listcomponent.Add(attrib_ENCRYPTED);


            foreach(FRAME frame in Frames)
            { 
                var obname = new OBNAME(DefaultOrigin, 0, frame.Name);
                listcomponent.Add(Component.OBJECT_N(obname));

                var listobnames = new List<OBNAME>();
                // Channel references use DefaultOrigin, copy 0 and the channel's current Name, the
                // same form Channel writes for its objects.
                for (int i = 0; i < frame.Chanels.Count; i++)
                {
                    listobnames.Add(new OBNAME(DefaultOrigin, 0, frame.Chanels[i].Name));
                }
                Component attribval = Component.ATRIB_CV(listobnames.Count, OBNAMEsToBytses(listobnames));
                listcomponent.Add(attribval);

                if (!string.IsNullOrEmpty(frame.INDEXTYPE))
                {
                    var attrib_INDEXTYPE_4 = new IDENT(frame.INDEXTYPE);
                    attribval = Component.ATRIB_V(attrib_INDEXTYPE_4.ToBytes());
                }
                else
                    attribval = Component.ABSATR();

                listcomponent.Add(attribval);

                if (!string.IsNullOrEmpty(frame.DIRECTION))
                {
                    var attrib_DIRECTION_5 = new IDENT(frame.DIRECTION);
                    attribval = Component.ATRIB_V(attrib_DIRECTION_5.ToBytes());
                }
                else
                    attribval = Component.ABSATR();
                listcomponent.Add(attribval);

                // This value carries its own units from frame.SPACING.Units alongside
                // frame.Spacing encoded as VSINGL, instead of taking the template's "m".
                attribval = Component.ATRIB_UV(frame.SPACING.Units, new VSINGL(frame.Spacing).ToBytes());
                listcomponent.Add(attribval);

                // ENCRYPTED is always absent.
                attribval = Component.ABSATR();
                listcomponent.Add(attribval);

                
            }
            return ComponentsToBytes(listcomponent);
        }

        /// <summary>
        /// Builds the segment attribute byte by adding flags. It adds 0x80 for EFLR, 0x40 for every
        /// segment except the first (nom != 1), 0x20 for every segment except the last, and the pad
        /// count (0 or 1). Example: a single EFLR segment with an odd body gives 0x80 + 0x01 =
        /// 0x81. The second of three IFLR segments gives 0x40 + 0x20 = 0x60.
        /// </summary>
        static byte Atrib(byte Padding, int nom, bool isLast, Format format)
        {
            byte result = 0;

            if (format == Format.EFLR)
                result += 0x80;

            if (nom != 1)
                result += 0x40;

            if (!isLast)
                result += 0x20;

            result +=  Padding;

            return result;
        }

        /// <summary>
        /// Wraps a body in one segment: a 2-byte big-endian length, the attribute byte, the type
        /// byte, the body, and one pad byte when the body length is odd so the total stays even.
        /// Example: a 7-byte body gives Padding 1, length 12 (0x00, 0x0C) and a final byte of 1.
        /// Convert.ToUInt16 throws OverflowException for a total above 65535.
        /// </summary>
        static byte[] Segment(byte[] body, LRType type,int nom=1, bool isLast=true)
        {
            byte Padding = Convert.ToByte(body.Length % 2);
            ushort length = Convert.ToUInt16(4 + body.Length+ Padding);

            var result = new byte[length];

            result[0] = Convert.ToByte(length >> 8);
            result[1] = (byte)length;

            Format format = Format.EFLR;
            if (type==LRType.FDATA)
                format=Format.IFLR;

            result[2] = Atrib(Padding, nom, isLast, format);

            // FDATA segments get type byte 0; every other LRType is cast to its byte value.
            if (type == LRType.FDATA)
                result[3] = 0;
            else
                result[3] = (byte)type;

            body.CopyTo(result, 4);

            // The pad byte holds the pad count, 1.
            if (Padding == 1)
                result[length - 1] = Padding;

            return result;
        }

        /// <summary>
        /// Packs whole components greedily into segment bodies of at most SIZE bytes, never
        /// splitting a component; a component longer than SIZE ends up in a segment by itself. nom
        /// numbers the segments from 1 so Atrib can set the continuation flags. Example: components
        /// of 5000, 4000 and 3000 bytes give segment 1 with 5000 bytes (not last) and segment 2
        /// with 7000 bytes (last).
        /// </summary>
        static IList<byte[]> ComponentsToSegments(IList<Component> Components, LRType type)
        {
            IList<byte[]> lbytes = new List<byte[]>();
            // 8184 is 8188 minus the 4-byte segment header, and 8188 is the segment space
            // SegmentsToVisibleRecords allows per record, so one full segment fits in one visible
            // record.
            const int SIZE = 8184;
            IList<byte[]> bytesofseg = new List<byte[]>();
            int curseglength = 0;
            int nom = 0;
            foreach (Component component in Components)
            {
                byte[] npart = ComponentToBytes(component);
                if (curseglength + npart.Length > SIZE)
                {
                    nom++;
                    byte[] segArr = ListBytesToArrayBytes(bytesofseg);
                    byte[] seg = Segment(segArr, type, nom, false);
                    lbytes.Add(seg);
                    bytesofseg = new List<byte[]>();
                    bytesofseg.Add(npart);
                    curseglength = npart.Length;
                }
                else
                {
                    bytesofseg.Add(npart);
                    curseglength += npart.Length;
                }
                    
            }
            // The final segment is always emitted and flagged last, even when Components is empty.
            nom++;
            lbytes.Add(Segment(ListBytesToArrayBytes(bytesofseg), type,nom, true));
            return lbytes;
        }

        /// <summary>
        /// Splits raw bytes into consecutive SIZE-byte chunks, each its own segment, with only the
        /// final chunk flagged last. Example: 20000 bytes give bodies of 8184, 8184 and 3632 bytes,
        /// numbered 1 to 3. Because SIZE is even, only the final chunk can need a pad byte.
        /// </summary>
        internal static IList<byte[]> BodyToSegments(byte[] Body, LRType type)
        {
            IList<byte[]> lbytes = new List<byte[]>();

            const int SIZE = 8184;

            if (Body.Length <= SIZE)
            {
                lbytes.Add(Segment(Body, type, 1, true));
            }

            else
            {
                int Offcet = 0;
                byte[] seg;
                byte[] segBody;
                int nom = 1;

                // The strict < leaves at least one byte for the final segment. A body of exactly
                // 16368 bytes yields two full chunks, the second flagged last, rather than an
                // empty third.
                while (Offcet + SIZE < Body.Length)
                {
                    segBody = new byte[SIZE];
                    Array.Copy(Body, Offcet, segBody, 0, SIZE);

                    seg = Segment(segBody, type, nom, false);
                    lbytes.Add(seg);
                    Offcet += SIZE;
                    nom++;
                }

                segBody = new byte[Body.Length - Offcet];
                Array.Copy(Body, Offcet, segBody, 0, Body.Length - Offcet);
                seg = Segment(segBody, type, nom, true);
                lbytes.Add(seg);
            }
            return lbytes;

        }
        /// <summary>
        /// Prefixes the segments with a 4-byte header. Its big-endian length counts the header
        /// itself plus all segments, and two fixed bytes follow it.
        /// </summary>
        public static byte[] VisibleRecord(IList<byte[]> Segments)
        {
            var header = new byte[4];

            IList<byte[]> blocks = new List<byte[]>();
            // The header array is added before its bytes are set. The list holds that same array,
            // so the values written below still reach the output.
            blocks.Add(header);
            blocks.AddRange(Segments);
            
            int size = 0;
            foreach (byte[] s in blocks)
            {
                size += s.Length;
            }
            // Convert.ToUInt16 throws OverflowException if the total exceeds 65535.
            var length = Convert.ToUInt16(size);
            header[0]= Convert.ToByte(length >> 8);
            header[1]= (byte)length;
            header[2]=0xFF;
            header[3]=1;

            return ListBytesToArrayBytes(blocks);
        }

        /// <summary>
        /// Groups segments greedily, in order, into visible records of at most SIZE segment bytes.
        /// Segments of at most 8188 bytes therefore give records of at most 8192 bytes with the
        /// header. A segment is never split between records.
        /// </summary>
        internal static IList<byte[]> SegmentsToVisibleRecords(IList<byte[]> Segments)
        {
            IList<byte[]> lblocks = new List<byte[]>();
            const int SIZE = 8188;
            IList<byte[]> segmentofblock = new List<byte[]>();
            int curvirtlength = 0;
            foreach (byte[] sec in Segments)
            {

                if (curvirtlength + sec.Length > SIZE)
                {
                    var block = VisibleRecord(segmentofblock);
                    lblocks.Add(block);
                    segmentofblock = new List<byte[]>();
                    segmentofblock.Add(sec);
                    curvirtlength = sec.Length;
                }
                else
                {
                    segmentofblock.Add(sec);
                    curvirtlength += sec.Length;
                }
            }
            // The last group is always flushed, so an empty input still yields one header-only
            // record of length 4.
            lblocks.Add(VisibleRecord(segmentofblock));
            return lblocks;
        }

        /// <summary>
        /// Emits segments in this order: file header, origin, parameters (only when the logical
        /// file has any), channels, frames. It then packs them into visible records and
        /// concatenates those. Header, origin and frame bodies each become one unsplit segment,
        /// while parameter and channel sets are split between components when large.
        /// </summary>
        public static byte[] VisibleRecords(LogicalFile LF)
        {
            IList<byte[]> listofseg = new List<byte[]>();
            listofseg.Add(Segment(FileHeader(), LRType.FHLR));
            listofseg.Add(Segment(Origin(), LRType.OLR));
            // Skipping an empty parameter list avoids writing a set that has a template but no
            // objects.
            if(LF.PARAMETER.Count>0)
                listofseg.AddRange(ComponentsToSegments(Parameter(LF.PARAMETER), LRType.STATIC));
            listofseg.AddRange(ComponentsToSegments(Channel(LF.CHANNL), LRType.CHANNL));
            listofseg.Add(Segment(Frame(LF.Frames), LRType.FRAME));

            IList<byte[]> vrecblocks = SegmentsToVisibleRecords(listofseg);
            return ListBytesToArrayBytes(vrecblocks);
        }
    }
}
