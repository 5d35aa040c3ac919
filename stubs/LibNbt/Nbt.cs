// Stand-in for the LibNbt library: the named binary tag format (big-endian, gzip-compressed file)
// for compounds, lists and ints, with the members the game's save code calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using LibNbt.Tags;

namespace LibNbt
{
    public class NbtFile
    {
        public NbtCompound RootTag;

        public void SaveFile(string path)
        {
            using (FileStream file = File.Create(path))
            using (GZipStream zip = new GZipStream(file, CompressionMode.Compress))
            using (BinaryWriter w = new BinaryWriter(zip))
                RootTag.WriteNamed(w);
        }

        /// <summary>Throws on a file that is not a whole, well-formed tag tree.</summary>
        public void LoadFile(string path)
        {
            using (FileStream file = File.OpenRead(path))
            using (GZipStream zip = new GZipStream(file, CompressionMode.Decompress))
            using (BinaryReader r = new BinaryReader(zip))
            {
                NbtTag root = NbtTag.ReadNamed(r);
                if (!(root is NbtCompound)) throw new InvalidDataException("the root tag is not a compound");
                RootTag = (NbtCompound)root;
            }
        }
    }
}

namespace LibNbt.Tags
{
    /// <summary>
    /// Only four NBT tag types are defined here; the format and LibNbt also have byte, short, long,
    /// float, double, string and array tags, which this stub can neither build nor read.
    /// </summary>
    public enum NbtTagType : byte
    {
        TAG_End = 0,
        TAG_Int = 3,
        TAG_List = 9,
        TAG_Compound = 10
    }

    public abstract class NbtTag
    {
        public string Name;
        public abstract NbtTagType TagType { get; }

        internal abstract void WritePayload(BinaryWriter w);
        internal abstract void ReadPayload(BinaryReader r);

        internal void WriteNamed(BinaryWriter w)
        {
            w.Write((byte)TagType);
            WriteString(w, Name ?? "");
            WritePayload(w);
        }

        internal static NbtTag ReadNamed(BinaryReader r)
        {
            NbtTagType type = (NbtTagType)r.ReadByte();
            if (type == NbtTagType.TAG_End) return null;
            NbtTag tag = Create(type);
            tag.Name = ReadString(r);
            tag.ReadPayload(r);
            return tag;
        }

        internal static NbtTag Create(NbtTagType type)
        {
            switch (type)
            {
                case NbtTagType.TAG_Int: return new NbtInt(null, 0);
                case NbtTagType.TAG_List: return new NbtList(null, new NbtTag[0], NbtTagType.TAG_End);
                case NbtTagType.TAG_Compound: return new NbtCompound(null);
            }
            // Any other type byte throws here, so a file holding, say, a string tag fails to load,
            // where LibNbt would read it.
            throw new InvalidDataException("unknown tag type " + (int)type);
        }

        internal static int ReadInt(BinaryReader r)
        {
            byte[] b = r.ReadBytes(4);
            if (b.Length < 4) throw new EndOfStreamException();
            return b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3];
        }

        internal static void WriteInt(BinaryWriter w, int v)
        {
            w.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
        }

        static string ReadString(BinaryReader r)
        {
            int length = r.ReadByte() << 8 | r.ReadByte();
            byte[] b = r.ReadBytes(length);
            if (b.Length < length) throw new EndOfStreamException();
            return Encoding.UTF8.GetString(b);
        }

        static void WriteString(BinaryWriter w, string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s);
            w.Write((byte)(b.Length >> 8));
            w.Write((byte)b.Length);
            w.Write(b);
        }
    }

    public class NbtInt : NbtTag
    {
        public int Value;
        public NbtInt(string name, int value) { Name = name; Value = value; }
        public override NbtTagType TagType { get { return NbtTagType.TAG_Int; } }
        internal override void WritePayload(BinaryWriter w) { WriteInt(w, Value); }
        internal override void ReadPayload(BinaryReader r) { Value = ReadInt(r); }
    }

    public class NbtCompound : NbtTag
    {
        public List<NbtTag> Tags = new List<NbtTag>();
        public NbtCompound(string name) { Name = name; }
        public override NbtTagType TagType { get { return NbtTagType.TAG_Compound; } }

        /// <summary>The tag of that name, null when there is none; a tag of another type throws.</summary>
        public T Get<T>(string name) where T : NbtTag
        {
            NbtTag tag = Tags.Find(t => t.Name == name);
            return tag == null ? null : (T)tag;
        }

        internal override void WritePayload(BinaryWriter w)
        {
            foreach (NbtTag tag in Tags) tag.WriteNamed(w);
            w.Write((byte)NbtTagType.TAG_End);
        }

        internal override void ReadPayload(BinaryReader r)
        {
            for (NbtTag tag = ReadNamed(r); tag != null; tag = ReadNamed(r)) Tags.Add(tag);
        }
    }

    public class NbtList : NbtTag
    {
        public List<NbtTag> Tags;
        public NbtTagType ListType;

        public NbtList(string name, IEnumerable<NbtTag> tags, NbtTagType listType)
        {
            Name = name;
            Tags = new List<NbtTag>(tags);
            ListType = listType;
        }

        public override NbtTagType TagType { get { return NbtTagType.TAG_List; } }

        public T Get<T>(int index) where T : NbtTag { return (T)Tags[index]; }

        internal override void WritePayload(BinaryWriter w)
        {
            w.Write((byte)ListType);
            WriteInt(w, Tags.Count);
            foreach (NbtTag tag in Tags)
            {
                if (tag.TagType != ListType) throw new InvalidDataException("a list holds tags of one type");
                tag.WritePayload(w);
            }
        }

        internal override void ReadPayload(BinaryReader r)
        {
            ListType = (NbtTagType)r.ReadByte();
            int count = ReadInt(r);
            if (count < 0) throw new InvalidDataException("negative list length");
            for (int i = 0; i < count; i++)
            {
                NbtTag tag = Create(ListType);
                tag.ReadPayload(r);
                Tags.Add(tag);
            }
        }
    }
}
