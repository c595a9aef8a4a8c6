// Stand-in for the host program's native record library (mmd), which can't be had here. It keeps
// records in this process only: a record's database address is its pointer value, text fields are
// blocks of fixed-width subfields, and fixed fields are 8-byte slots that the host would fill.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace mmd
{
    /// <summary>
    /// The record handle; callers only hold pointers to it.
    /// </summary>
    public struct MMD_struct
    {
    }

    public static unsafe class MMD
    {
        const int SubfieldWidth = 40;

        sealed class Field
        {
            public IntPtr Block;
            public int Capacity;
            public int Lines;
        }

        sealed class Record
        {
            public readonly Dictionary<short, Field> Fields = new Dictionary<short, Field>();
            public readonly Dictionary<(short, ushort), IntPtr> Slots = new Dictionary<(short, ushort), IntPtr>();
            public readonly Dictionary<(ushort, ushort), ulong> Relations = new Dictionary<(ushort, ushort), ulong>();
        }

        /// <summary>
        /// Every record this process holds, by handle; it is the database that rcred reads.
        /// </summary>
        static readonly ConcurrentDictionary<IntPtr, Record> records = new ConcurrentDictionary<IntPtr, Record>();

        static IntPtr Allocate(int size)
        {
            var block = Marshal.AllocHGlobal(size);
            Clear((byte*)block, size);
            return block;
        }

        static Record Find(MMD_struct* mmd)
        {
            return records[(IntPtr)mmd];
        }

        static MMD_struct* Add(Record record)
        {
            var handle = Allocate(sizeof(MMD_struct));
            records[handle] = record;
            return (MMD_struct*)handle;
        }

        /// <summary>
        /// The block always keeps one zeroed subfield past the one asked for, so a scan across
        /// subfields ends inside it.
        /// </summary>
        static byte* Subfield(Record record, short field, ushort subfield)
        {
            if (!record.Fields.TryGetValue(field, out var f))
                record.Fields[field] = f = new Field();
            var needed = (subfield + 2) * SubfieldWidth;
            if (f.Capacity < needed)
            {
                var block = Allocate(needed);
                if (f.Block != IntPtr.Zero)
                {
                    Buffer.MemoryCopy((void*)f.Block, (void*)block, needed, f.Capacity);
                    Marshal.FreeHGlobal(f.Block);
                }
                f.Block = block;
                f.Capacity = needed;
            }
            return (byte*)f.Block + subfield * SubfieldWidth;
        }

        public static MMD_struct* rctmp()
        {
            return Add(new Record());
        }

        public static MMD_struct* rcred(ushort dbCur, ulong dma)
        {
            if (!records.TryGetValue((IntPtr)(long)dma, out var source))
                return null;
            var copy = new Record();
            foreach (var pair in source.Fields)
            {
                var block = Allocate(pair.Value.Capacity);
                Buffer.MemoryCopy((void*)pair.Value.Block, (void*)block, pair.Value.Capacity, pair.Value.Capacity);
                copy.Fields[pair.Key] = new Field { Block = block, Capacity = pair.Value.Capacity, Lines = pair.Value.Lines };
            }
            foreach (var pair in source.Slots)
            {
                var slot = Allocate(8);
                *(long*)slot = *(long*)pair.Value;
                copy.Slots[pair.Key] = slot;
            }
            foreach (var pair in source.Relations)
                copy.Relations[pair.Key] = pair.Value;
            return Add(copy);
        }

        public static void fremod(MMD_struct* mmd)
        {
            if (!records.TryRemove((IntPtr)mmd, out var record))
                return;
            foreach (var field in record.Fields.Values)
                Marshal.FreeHGlobal(field.Block);
            foreach (var slot in record.Slots.Values)
                Marshal.FreeHGlobal(slot);
            Marshal.FreeHGlobal((IntPtr)mmd);
        }

        /// <summary>
        /// Subfields of 0x8000 and above name fixed fields: each gets an 8-byte slot of its own.
        /// </summary>
        public static void* fdget(MMD_struct* mmd, short field, ushort subfield)
        {
            var record = Find(mmd);
            if (subfield < 0x8000)
                return Subfield(record, field, subfield);
            if (!record.Slots.TryGetValue((field, subfield), out var slot))
                record.Slots[(field, subfield)] = slot = Allocate(8);
            return (void*)slot;
        }

        /// <summary>
        /// Copies the text into its subfield, cut at the width and padded with zero bytes.
        /// </summary>
        public static void fdput(MMD_struct* mmd, short field, ushort subfield, void* text)
        {
            var record = Find(mmd);
            var target = Subfield(record, field, subfield);
            var length = Math.Min((int)len(text), SubfieldWidth);
            Clear(target, SubfieldWidth);
            Buffer.MemoryCopy(text, target, SubfieldWidth, length);
            var f = record.Fields[field];
            f.Lines = Math.Max(f.Lines, subfield + 1);
        }

        public static int fdlin(MMD_struct* mmd, short field)
        {
            return Find(mmd).Fields.TryGetValue(field, out var f) ? f.Lines : 0;
        }

        public static ulong rlget(MMD_struct* mmd, ushort index, ushort subindex)
        {
            return Find(mmd).Relations.TryGetValue((index, subindex), out var value) ? value : 0;
        }

        public static void rlput(MMD_struct* mmd, ushort index, ushort subindex, ulong value)
        {
            Find(mmd).Relations[(index, subindex)] = value;
        }

        public static uint len(void* text)
        {
            var end = (byte*)text;
            while (*end != 0)
                end++;
            return (uint)(end - (byte*)text);
        }

        static string Text(void* text)
        {
            return Marshal.PtrToStringAnsi((IntPtr)text);
        }

        public static short sbtos(void* text)
        {
            return short.TryParse(Text(text), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : (short)0;
        }

        public static int sbtol(void* text)
        {
            return int.TryParse(Text(text), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        public static long atoll(sbyte* text)
        {
            return long.TryParse(Text(text), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        public static double sbtof(void* text)
        {
            return double.TryParse(Text(text), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
        }

        public static void nulls(byte* buffer, ushort size)
        {
            Clear(buffer, size);
        }

        static void Clear(byte* buffer, int size)
        {
            for (var i = 0; i < size; i++)
                buffer[i] = 0;
        }
    }
}
