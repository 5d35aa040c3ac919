/*
 * Stores up to 32 by 32 chunks in one file divided into 2048-byte sectors. The first two sectors
 * hold 1024 big-endian ints, one per chunk, each packing the first sector index in the upper 24
 * bits and the sector count in the low 8 bits; zero means not saved. The constructor builds the
 * in-memory offsets table and the sectorFree map from that header. Write uses both to place data
 * first-fit or to append new sectors, and GetChunkDataInputStream follows an offset to a
 * length-prefixed record and returns it LZ4-decompressed in memory. Close flushes and releases the
 * stream.
 */
using UnityEngine;
using System.IO;
using LZ4Sharp;
using System;
using System.Collections.Generic;

public class RegionFile
{
    const int SECTOR_BYTES = 2048;    
    const int SECTOR_INTS = SECTOR_BYTES / 4;
    
    /// <summary>
    /// Size of the int length prefix that Write places before each chunk's bytes.
    /// </summary>
    public const int CHUNK_HEADER_SIZE = 4;

    private Stream fileStream;
    /// <summary>
    /// In-memory copy of the header, indexed by GetIndex and kept in step with the disk by
    /// SetOffset.
    /// </summary>
    private int[] offsets;
    /// <summary>
    /// One entry per sector in the file, where false means the header or a chunk owns it; its Count
    /// also serves as the file's length in sectors.
    /// </summary>
    private List<bool> sectorFree;

	public RegionFile(string _fileName)
	{        
		fileName = _fileName;
		offsets = new int[1024];
		try
		{
            if (World.instance.isTutorial && Application.platform == RuntimePlatform.Android)
            {
                if (!File.Exists(fileName))
                {
                    fileStream = File.Create(fileName);
                    Debug.LogWarning("not exist file "+fileName);
                    fileStream.Close();
                }

                fileStream = File.Open(fileName, FileMode.Open, FileAccess.ReadWrite);
            }
            else
            {
                if (!File.Exists(fileName))
                {
                    fileStream = File.Create(fileName);
                    Debug.LogWarning("not exist file "+fileName);
                    fileStream.Close();
                }
                   
                fileStream = File.Open(fileName, FileMode.Open, FileAccess.ReadWrite);
            }
          
            // Writes two sectors of zero ints (2 × 512 × 4 = 4096 bytes) from the current
            // position, which is the start of the just-opened file, so every chunk starts unsaved.
            if (fileStream.Length < SECTOR_BYTES)
            {
                for (int headerInt = 0; headerInt < SECTOR_INTS; ++headerInt)
                {
                    WriteInt(fileStream, 0);
                }
                for (int headerInt = 0; headerInt < SECTOR_INTS; ++headerInt)
                {
                    WriteInt(fileStream, 0);
                }
            }
			// Rounds the file up to whole sectors: a 5000-byte file has 904 bytes left over and
			// gets 1144 zero bytes, reaching 6144 bytes, which is three sectors.
			long padding = fileStream.Length % SECTOR_BYTES;
			if (padding != 0L)
			{
				fileStream.Seek(0L, SeekOrigin.End);
				for (long padIndex = padding; padIndex < SECTOR_BYTES; padIndex++)
				{
					fileStream.WriteByte(0);
				}
			}
			int sectorCount = (int)(fileStream.Length / SECTOR_BYTES);
			sectorFree = new List<bool>(sectorCount);
			for (int i = 0; i < sectorCount; i++)
			{
				sectorFree.Add(true);
			}
			// Sectors 0 and 1 are the header and are never handed out to chunks.
			sectorFree[0] = false;
			sectorFree[1] = false;
			fileStream.Seek(0L, SeekOrigin.Begin);
			for (int j = 0; j < 1024; j++)
			{
				int offset = ReadInt(fileStream);
				offsets[j] = offset;
				if (offset != 0)
				{
					// Decodes the packed entry: offset 0x503 gives first sector 5 and count 3,
					// which marks sectors 5, 6 and 7 as used. Ranges that run past the file end
					// stay in offsets but are not marked.
					int firstSector = offset >> 8;
					int endSector = firstSector + (offset & 255);
					if (endSector <= sectorFree.Count)
					{
						for (int k = firstSector; k < endSector; k++)
						{
							sectorFree[k] = false;
						}
					}
				}
            }
		}
		catch (Exception ex)
		{            
            Debug.LogWarning(ex.Message);
            throw;
		}
	}
    /// <summary>
    /// Zero buffer used to grow the file by one whole sector at a time.
    /// </summary>
    static byte[] emptySector = new byte[SECTOR_BYTES];
    /// <summary>
    /// A single decompressor is shared by all instances through this static field.
    /// </summary>
    private static ILZ4Decompressor decompressor = LZ4DecompressorFactory.CreateNew();
	/// <summary>
	/// Big-endian, most significant byte first, matching ReadInt and the header layout.
	/// </summary>
	public void WriteInt(Stream stream, int v)
	{
		stream.WriteByte((byte)(v >> 24 & 255));
		stream.WriteByte((byte)(v >> 16 & 255));
		stream.WriteByte((byte)(v >> 8 & 255));
		stream.WriteByte((byte)(v & 255));
	}
	public int ReadInt(Stream stream)
	{
		int byte1 = stream.ReadByte();
		int byte2 = stream.ReadByte();
		int byte3 = stream.ReadByte();
		int byte4 = stream.ReadByte();
		// ReadByte returns -1 at end of stream, and adding 256 turns that into 255, so a short
		// read yields bytes of 255 rather than an error.
		if (byte1 < 0)
		{
			byte1 += 256;
		}
		if (byte2 < 0)
		{
			byte2 += 256;
		}
		if (byte3 < 0)
		{
			byte3 += 256;
		}
		if (byte4 < 0)
		{
			byte4 += 256;
		}
		return (byte1 << 24) + (byte2 << 16) + (byte3 << 8) + byte4;
	}
	private bool IsOutOfBounds(int x, int z)
	{
		return x < 0 || x >= 32 || z < 0 || z >= 32;
	}
	 int GetIndex(int x, int z)
	{
		// Puts x in the low 5 bits and z above it: x 3 and z 2 give 67, whose header entry
		// occupies bytes 268 to 271.
		return x + (z << 5);
	}
	int GetOffset(int x, int z)
	{
		int index = GetIndex(x, z);
		return offsets[index];
	}
	 void SetOffset(int x, int z, int offset)
	{
		int index = GetIndex(x, z);
		offsets[index] = offset;
		// The header entry lives at byte index*4, so the table on disk is updated at once along
		// with the array.
		fileStream.Seek(index*4,SeekOrigin.Begin);
		WriteInt(fileStream, offset);
	}
	public bool IsChunkSaved(int x, int z)
	{
		return GetOffset(x, z) != 0;
	}
	~RegionFile()
	{
		Close();
	}
	private string fileName;
	/// <summary>
	/// Nulls the stream after closing so that a second call, including the one from the finalizer,
	/// returns early.
	/// </summary>
	public void Close()
	{
		if (fileStream == null) return;
		fileStream.Flush();
		fileStream.Close();
		fileStream = null;
	}
	/// <summary>
	/// Writes a 4-byte length and then the bytes at the start of the sector; bytes past the length
	/// within the sector run keep whatever they held.
	/// </summary>
	void Write(int sectorNum, byte[] data, int length)
	{        
		fileStream.Seek(sectorNum * SECTOR_BYTES, SeekOrigin.Begin);
		WriteInt(fileStream, length);
		fileStream.Write(data, 0, length);
    }
	/// <summary>
	/// Returns null for out-of-range coordinates, unsaved chunks, entries pointing past the file,
	/// or a stored length larger than the allocated sectors. Only IOException is caught here, so
	/// other exception types reach the caller.
	/// </summary>
	public Stream GetChunkDataInputStream(int x, int z)
	{
		if (IsOutOfBounds(x, z))
		{
			Debugln("READ", x, z, "out of bounds");
			return null;
		}
		try
		{
			int offset = GetOffset(x, z);
			if (offset == 0)
			{
				Debugln("READ", x, z, "miss");
				return null;
			}
			int sectorNum = offset >> 8;
			int sectorCount = offset & 255;
			if (sectorNum + sectorCount > sectorFree.Count)
			{
				Debugln("READ", x, z, "invalid sector");
				return null;
			}
			fileStream.Seek(sectorNum * SECTOR_BYTES, SeekOrigin.Begin);
			int length = ReadInt(fileStream);
			if (length > SECTOR_BYTES * sectorCount)
			{
				Debugln("READ", x, z, "invalid length: " + length + " > 4096 * " + sectorCount);
				return null;
			}
			// The record is read whole and LZ4-decompressed, so the bytes handed to Write must be
			// in the compressed form this decompressor accepts.
			byte[] data = new byte[length];
			fileStream.Read(data, 0, length);
            data = decompressor.Decompress(data);
			MemoryStream stream = new MemoryStream(data);
			return stream;
		}
		catch (IOException ex)
		{
			Debugln("READ", x, z, "exception " + ex.Message);
		}
		return null;
	}
	/// <summary>
	/// Keeps the current sectors when the needed count matches exactly. Otherwise it frees them and
	/// takes the first run of free sectors that is long enough, or appends new sectors at the end.
	/// </summary>
	public void Write(int x, int z, byte[] data, int length)
	{   
		try
		{
			int offset = GetOffset(x, z);
			int sectorNum = offset >> 8;
			int sectorCount = offset & 255;
			// Adds the length prefix and rounds up by integer division plus one: length 3000 needs
			// 3004/2048 + 1 = 2 sectors, and 2044 also gives 2 because 2048/2048 + 1 = 2.
			int sectorsNeeded = (length + CHUNK_HEADER_SIZE) / SECTOR_BYTES + 1;
			// Chunks too large for the 8-bit sector count are dropped without any write.
			if (sectorsNeeded > 255)
			{
				return;
			}
			if (sectorNum != 0 && sectorCount == sectorsNeeded)
			{
				Write(sectorNum, data, length);
			}
			else
			{
				// Frees the old run; for an unsaved chunk the offset is 0, so the count is 0 and
				// nothing changes.
				for (int i = 0; i < sectorCount; i++)
				{
					sectorFree[sectorNum + i] = true;
				}
				int freeStart = sectorFree.IndexOf(true);
				int freeRun = 0;
				if (freeStart != -1)
				{
					// First-fit scan: a used sector resets freeRun, the next free sector starts a
					// new run at j, and the loop stops as soon as a run reaches sectorsNeeded.
					for (int j = freeStart; j < sectorFree.Count; j++)
					{
						if (freeRun != 0)
						{
							if (sectorFree[j])
							{
								freeRun++;
							}
							else
							{
								freeRun = 0;
							}
						}
						else
						{
							if (sectorFree[j])
							{
								freeStart = j;
								freeRun = 1;
							}
						}
						if (freeRun >= sectorsNeeded)
						{
							break;
						}
					}
				}
				if (freeRun >= sectorsNeeded)
				{
					sectorNum = freeStart;
					SetOffset(x, z, sectorNum << 8 | sectorsNeeded);
					for (int j = 0; j < sectorsNeeded; j++)
					{
						sectorFree[sectorNum + j] = false;
					}
					Write(sectorNum, data, length);
				}
				else
				{
					// No run fits, so the file grows by sectorsNeeded zero sectors and the old
					// Count becomes the new record's first sector.
					fileStream.Seek(0, SeekOrigin.End);
					sectorNum = sectorFree.Count;
					for (int j = 0; j < sectorsNeeded; j++)
					{
						fileStream.Write(emptySector, 0, emptySector.Length);
						sectorFree.Add(false);
					}
					Write(sectorNum, data, length);
					SetOffset(x, z, sectorNum << 8 | sectorsNeeded);
				}
			}
		}
		catch (IOException ex)
		{
            Debug.LogWarning(ex.Message);
		}
	}
    private void DebugRegionFile(string s)
    {
        Debug.Log(s);
    }
	/// <summary>
	/// The Debugln overloads append a newline, and the mode overload formats messages as REGION
	/// mode file[x,z] = message.
	/// </summary>
	private void Debugln(string s)
	{
		DebugRegionFile(s + "\n");
	}
	private void DebugRegionFile(string mode, int x, int z, string s)
	{
		DebugRegionFile("REGION " + mode + " " + fileName + "[" + x + "," + z + "] = " + s);
	}
	private void DebugRegionFile(string mode, int x, int z, int count, string s)
	{
		DebugRegionFile("REGION " + mode + " " + fileName + "[" + x + "," + z + "] " + count + "B = " + s);
	}
	private void Debugln(string mode, int x, int z, string s)
	{
		DebugRegionFile(mode, x, z, s + "\n");
	}
}
