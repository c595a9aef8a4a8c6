/*
 * Checks ManagedMMD against a fresh record made for each test and freed in Dispose. The tests
 * cover text subfields, numbers parsed from text, relations, fixed fields read at offsets, copying
 * a record by its address, and zeroing a MemoryBuffer.
 */
using Belrelor;
using System;
using System.Runtime.InteropServices;

namespace Tests
{
    public class ManagedMMDTests : IDisposable
    {
        readonly ManagedMMD record = new ManagedMMD(ManagedMMD.MakeMMD());

        public void Dispose()
        {
            ManagedMMD.FreeMMD(record.Native);
        }

        [Fact]
        public void TextFieldsKeepTheirSubfields()
        {
            record.PutField(1, 0, "ABC");
            record.PutField(1, 2, "XYZ");
            Assert.Equal("ABC", record.GetFieldString(1, 0));
            Assert.Equal("XYZ", record.GetFieldString(1, 2));
            // Subfield 1 is never written, yet the count is expected to be 3, one past the highest
            // subfield written.
            Assert.Equal(3, record.SubfieldCount(1));

            // A 40-character value fills a subfield, so "cut" is dropped and the joined text is
            // the 40 letters followed directly by "tail".
            var full = new string('a', 40);
            record.PutField(2, 0, full + "cut");
            record.PutField(2, 1, "tail");
            Assert.Equal(full + "tail", record.GetAllSubfieldsString(2));
            Assert.Equal(5, record.MaxSubFieldCount(2, 1));
            Assert.Equal(0, record.MaxSubFieldCount());
        }

        [Fact]
        public void NumbersAreReadFromText()
        {
            record.PutField(3, 0, "-1234");
            record.PutField(3, 1, "123456789");
            // 9000000000 is beyond the int range, so it is read with GetField64.
            record.PutField(3, 2, "9000000000");
            record.PutField(3, 3, "12.5");
            Assert.Equal((short)-1234, record.GetField16(3, 0));
            Assert.Equal(123456789, record.GetField32(3, 1));
            Assert.Equal(9000000000L, record.GetField64(3, 2));
            Assert.Equal(12.5, record.GetFieldDouble(3, 3));
        }

        [Fact]
        public void RelationsReadBackWhatWasPut()
        {
            record.PutRelation(5, 77);
            record.PutRelation(5, 2, 88);
            Assert.Equal(77UL, record.GetRelation(5));
            Assert.Equal(88UL, record.GetRelation(5, 2));
            Assert.Equal(0UL, record.GetRelation(5, 1));
        }

        [Fact]
        public void FixedFieldsAreReadAtTheirOffsets()
        {
            // Each value is written at minus its byte size minus the offset later passed to the
            // GetFixedField read. For example, a 16-bit value read at offset 6 is written at -2 -
            // 6 = -8.
            Marshal.WriteInt16(record.GetFieldNative(4, -2 - 6), -7);
            Marshal.WriteInt32(record.GetFieldNative(4, -4 - 8), 123456);
            Marshal.WriteInt64(record.GetFieldNative(4, -8 - 16), long.MaxValue);
            // The double is stored as its raw 64 bits, so reading it back must reinterpret them to
            // give exactly 2.25.
            Marshal.WriteInt64(record.GetFieldNative(4, -8 - 24), BitConverter.DoubleToInt64Bits(2.25));
            Assert.Equal((short)-7, record.GetFixedField16(4, 6));
            Assert.Equal(123456, record.GetFixedField32(4, 8));
            Assert.Equal(long.MaxValue, record.GetFixedField64(4, 16));
            Assert.Equal(2.25, record.GetFixedFieldDouble(4, 24));
        }

        [Fact]
        public void GetMMDReadsACopyOfTheRecordAtAnAddress()
        {
            record.PutField(1, 0, "1001");
            record.PutRelation(2, 42);
            // -4 pairs with GetFixedField32 at offset 0, as in the test above.
            Marshal.WriteInt32(record.GetFieldNative(3, -4), 5);
            // The record's own pointer is passed as the address to copy from. The copy must be a
            // different record holding the same text, relation and fixed value, and it is freed on
            // its own.
            var copy = new ManagedMMD(ManagedMMD.GetMMD(0, (ulong)(long)record.Native));
            try
            {
                Assert.True(copy != record);
                Assert.Equal(1001, copy.GetField32(1, 0));
                Assert.Equal(42UL, copy.GetRelation(2));
                Assert.Equal(5, copy.GetFixedField32(3, 0));
            }
            finally
            {
                ManagedMMD.FreeMMD(copy.Native);
            }
            // Address 1 holds no record, so the handle is expected to equal ManagedMMD.Empty.
            Assert.True(new ManagedMMD(ManagedMMD.GetMMD(0, 1)) == ManagedMMD.Empty);
        }

        [Fact]
        public unsafe void MemoryBufferZeroClearsItsSizeOnly()
        {
            var bytes = new byte[] { 1, 2, 3, 4, 5 };
            fixed (byte* buffer = bytes)
                new MemoryBuffer(buffer, 4).Zero();
            Assert.Equal(new byte[] { 0, 0, 0, 0, 5 }, bytes);
        }
    }
}
