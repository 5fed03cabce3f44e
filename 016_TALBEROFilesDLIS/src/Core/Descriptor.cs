/*
 * Decodes and encodes the one-byte descriptor at the start of each DLIS component. The top three
 * bits give a Role from 0 to 7, and the lower five bits are read as flags whose meaning depends on
 * that role. The byte constructor fills Bits and calls Init to derive role and flags. ToBytes
 * rebuilds the byte from role and flags rather than from Bits, so flags changed after construction
 * are what gets written.
 */
namespace TALBERO.Files.DLIS.Core
{
    /// <summary>
    /// Роли атрибутов и объектов
    /// </summary>
    internal enum Role:byte
    {
        /// <summary>
        /// Enum order matches the three-bit role value: ABSATR is 0 and SET is 7, because Init
        /// casts that number straight to Role.
        /// </summary>
        ABSATR,
        ATTRIB,
        INVATR,
        OBJECT,
        reserved,
        RDSET,
        RSET,
        SET
    }

    /// <summary>
    /// Дескриптор
    /// </summary>
    class Descriptor
    {
        /// <summary>
        /// Built from a byte array, Bits[0] is the least significant bit of the byte and Bits[7]
        /// the most significant.
        /// </summary>
        private System.Collections.BitArray Bits = new System.Collections.BitArray(8, false);
        private Role _role;
        //SET
        private bool _Type;
        private bool _Name;
        //ATTRIB
        private bool _Lable;
        private bool _Count;
        private bool _R_code;
        private bool _Units;
        private bool _Value;

        public bool T
        {
            get { return _Type; }
            set { _Type = value; }
        }
        public bool N
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public bool L
        {
            get { return _Lable; }
            set { _Lable = value; }
        }
        public bool C
        {
            get { return _Count; }
            set { _Count = value; }
        }
        public bool R
        {
            get { return _R_code; }
            set { _R_code = value; }
        }
        public bool U
        {
            get { return _Units; }
            set { _Units = value; }
        }
        public bool V
        {
            get { return _Value; }
            set { _Value = value; }
        }
        public Role role
        {
            get { return _role; }
            set { _role = value; }
        }

        /// <summary>
        /// Worked example: byte 0x70 sets bits 6, 5 and 4, so i = 2 + 1 = 3, which is OBJECT, and
        /// bit 4 then sets N. For ABSATR and reserved, every flag stays false.
        /// </summary>
        private void Init()
        {
            byte i = 0;
            if (Bits[7]) i = 4;
            if (Bits[6]) i += 2;
            if (Bits[5]) i += 1;

            role = (Role)i;

            // For set roles, bit 4 is the type flag and bit 3 is the name flag.
            if (role == Role.SET || role == Role.RSET || role == Role.RDSET)
            {
                T = Bits[4];
                N = Bits[3];
            }
            else if (role == Role.OBJECT)
            {
                N = Bits[4];
            }
            else if (role == Role.INVATR || role == Role.ATTRIB)
            {
                // For attribute roles, bits 4 to 0 are, in order, the label, count, representation
                // code, units and value flags.
                L = Bits[4];
                C = Bits[3];
                R = Bits[2];
                U = Bits[1];
                V = Bits[0];
            }
        }

        /// <summary>
        /// Writes into this instance's own Bits array, so the copy does not share bits with the
        /// source.
        /// </summary>
        public Descriptor(Descriptor d)
        {
            // The bit array, the role and all flags are copied from the source descriptor.
            for (int i = 0; i < 8; i++) Bits[i] = d.Bits[i];
            role = d.role;
            T = d.T; N = d.N; L = d.L; C = d.C; R = d.R; U = d.U; V = d.V;
        }

        public Descriptor(byte b)
        {
            byte[] bArray = new byte[1];
            bArray[0] = b;
            Bits = new System.Collections.BitArray(bArray);
            Init();
        }

        /// <summary>
        /// Leaves all bits and flags false, so the role is ABSATR (value 0).
        /// </summary>
        public Descriptor(){}

        /// <summary>
        /// Bits that the role does not use are written as zero, so a byte read with such bits set
        /// does not come back unchanged. Example: role ATTRIB (1) with L and V set gives 0x20 |
        /// 0x10 | 0x01 = 0x31.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] b = new byte[1];
            byte r = (byte)role;
            // The role is at most 7, so r >> 2 is 1 exactly when bit 2 of the role is set.
            if (r>>2 == 1) b[0] |= (1<<7);
            if ((r >> 1) % 2 == 1) b[0] |= 1<<6;
            if (r % 2 == 1) b[0] |= 1<<5;

            if (role == Role.SET || role == Role.RSET || role == Role.RDSET)
            {
                if (T) b[0] |= 1 << 4;
                if (N) b[0] |= 1 << 3;
            }
            else if (role == Role.OBJECT)
            {
                if (N) b[0] |= 1 << 4;
            }
            else if (role == Role.INVATR || role == Role.ATTRIB)
            {
                if (L) b[0] |= 1 << 4;
                if (C) b[0] |= 1 << 3;
                if (R) b[0] |= 1 << 2;
                if (U) b[0] |= 1 << 1;
                if (V) b[0] |= 1;
            }
            return b;
        }
    }
}
