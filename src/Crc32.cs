/// <summary>
/// The standard CRC-32 (IEEE 802.3: reflected polynomial 0xEDB88320, start and final xor 0xFFFFFFFF).
/// ComputeHash gives the checksum's four bytes, most significant first, so their hex digits read
/// as the checksum written out ("123456789" gives cb f4 39 26).
/// </summary>
public class Crc32
{
	static readonly uint[] table_ = MakeTable();

	static uint[] MakeTable()
	{
		uint[] table = new uint[256];
		for (uint i = 0; i < 256; ++i)
		{
			uint c = i;
			for (int k = 0; k < 8; ++k)
			{
				c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
			}
			table[i] = c;
		}
		return table;
	}

	public byte[] ComputeHash(byte[] _buffer)
	{
		uint crc = 0xFFFFFFFFu;
		for (int i = 0; i < _buffer.Length; ++i)
		{
			crc = table_[(crc ^ _buffer[i]) & 0xFF] ^ (crc >> 8);
		}
		crc ^= 0xFFFFFFFFu;

		return new byte[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc };
	}
}
