using System;
using System.IO;
using System.Collections;



/// <summary>
/// Translates a stream byte by byte through a fixed lookup table, skipping parts of the source at
/// set counter values.
/// </summary>
internal class KeyTranslator
{
	/// <summary>
	/// Maps each input value to its output value. Keys and values are boxed ints.
	/// </summary>
	private Hashtable lecode;

	/// <summary>
	/// Hashtable.Add throws ArgumentException on a duplicate key, so every key below must be
	/// distinct. The table must hold every value that can be read from the source.
	/// </summary>
	public KeyTranslator()
	{
		this.lecode = new Hashtable();
		lecode.Add(IntConstants.cvd(2), IntConstants.cvd(2));
		lecode.Add(IntConstants.cvd(4), IntConstants.cvd(4));
		lecode.Add(IntConstants.cvd(1), IntConstants.cvd(1));
		lecode.Add(IntConstants.cvd(5), IntConstants.cvd(5));
		lecode.Add(IntConstants.cvd(6), IntConstants.cvd(6));
		lecode.Add(IntConstants.cvd(7), IntConstants.cvd(7));
		lecode.Add(IntConstants.cvd(8), IntConstants.cvd(8));
		lecode.Add(IntConstants.cvd(9), IntConstants.cvd(9));
		lecode.Add(IntConstants.cvd(10), IntConstants.cvd(10));
		lecode.Add(IntConstants.cvd(11), IntConstants.cvd(11));
		lecode.Add(IntConstants.cvd(12), IntConstants.cvd(12));
		lecode.Add(IntConstants.cvd(13), IntConstants.cvd(13));
		lecode.Add(IntConstants.cvd(14), IntConstants.cvd(14));
		lecode.Add(IntConstants.cvd(15), IntConstants.cvd(15));
		lecode.Add(IntConstants.cvd(16), IntConstants.cvd(16));
		lecode.Add(IntConstants.cvd(17), IntConstants.cvd(17));
		lecode.Add(IntConstants.cvd(18), IntConstants.cvd(18));
		lecode.Add(IntConstants.cvd(19), IntConstants.cvd(19));
		lecode.Add(IntConstants.cvd(20), IntConstants.cvd(20));
		lecode.Add(IntConstants.cvd(21), IntConstants.cvd(21));
		// Entries from here on map a value to a different one. The entries above and the last few
		// map a value to itself.
		lecode.Add(IntConstants.cvd(22), IntConstants.cvd(23));
		lecode.Add(IntConstants.cvd(24), IntConstants.cvd(25));
		lecode.Add(IntConstants.cvd(26), IntConstants.cvd(27));
		lecode.Add(IntConstants.cvd(28), IntConstants.cvd(29));
		lecode.Add(IntConstants.cvd(30), IntConstants.cvd(31));
		lecode.Add(IntConstants.cvd(32), IntConstants.cvd(33));
		lecode.Add(IntConstants.cvd(34), IntConstants.cvd(35));
		lecode.Add(IntConstants.cvd(36), IntConstants.cvd(37));
		lecode.Add(IntConstants.cvd(31), IntConstants.cvd(38));
		lecode.Add(IntConstants.cvd(39), IntConstants.cvd(40));
		lecode.Add(IntConstants.cvd(41), IntConstants.cvd(42));
		lecode.Add(IntConstants.cvd(43), IntConstants.cvd(32));
		lecode.Add(IntConstants.cvd(44), IntConstants.cvd(0));
		lecode.Add(IntConstants.cvd(45), IntConstants.cvd(46));
		lecode.Add(IntConstants.cvd(33), IntConstants.cvd(47));
		lecode.Add(IntConstants.cvd(48), IntConstants.cvd(39));
		lecode.Add(IntConstants.cvd(46), IntConstants.cvd(49));
		lecode.Add(IntConstants.cvd(50), IntConstants.cvd(51));
		lecode.Add(IntConstants.cvd(52), IntConstants.cvd(53));
		lecode.Add(IntConstants.cvd(54), IntConstants.cvd(55));
		lecode.Add(IntConstants.cvd(37), IntConstants.cvd(56));
		lecode.Add(IntConstants.cvd(55), IntConstants.cvd(57));
		lecode.Add(IntConstants.cvd(58), IntConstants.cvd(59));
		lecode.Add(IntConstants.cvd(60), IntConstants.cvd(61));
		lecode.Add(IntConstants.cvd(38), IntConstants.cvd(52));
		lecode.Add(IntConstants.cvd(51), IntConstants.cvd(62));
		lecode.Add(IntConstants.cvd(53), IntConstants.cvd(63));
		lecode.Add(IntConstants.cvd(64), IntConstants.cvd(65));
		lecode.Add(IntConstants.cvd(57), IntConstants.cvd(66));
		lecode.Add(IntConstants.cvd(65), IntConstants.cvd(67));
		lecode.Add(IntConstants.cvd(68), IntConstants.cvd(69));
		lecode.Add(IntConstants.cvd(70), IntConstants.cvd(71));
		lecode.Add(IntConstants.cvd(72), IntConstants.cvd(73));
		lecode.Add(IntConstants.cvd(74), IntConstants.cvd(22));
		lecode.Add(IntConstants.cvd(73), IntConstants.cvd(48));
		lecode.Add(IntConstants.cvd(75), IntConstants.cvd(70));
		lecode.Add(IntConstants.cvd(59), IntConstants.cvd(41));
		lecode.Add(IntConstants.cvd(76), IntConstants.cvd(77));
		lecode.Add(IntConstants.cvd(78), IntConstants.cvd(79));
		lecode.Add(IntConstants.cvd(80), IntConstants.cvd(43));
		lecode.Add(IntConstants.cvd(81), IntConstants.cvd(24));
		lecode.Add(IntConstants.cvd(82), IntConstants.cvd(83));
		lecode.Add(IntConstants.cvd(84), IntConstants.cvd(58));
		lecode.Add(IntConstants.cvd(61), IntConstants.cvd(85));
		lecode.Add(IntConstants.cvd(86), IntConstants.cvd(3));
		lecode.Add(IntConstants.cvd(87), IntConstants.cvd(84));
		lecode.Add(IntConstants.cvd(88), IntConstants.cvd(68));
		lecode.Add(IntConstants.cvd(89), IntConstants.cvd(90));
		lecode.Add(IntConstants.cvd(91), IntConstants.cvd(92));
		lecode.Add(IntConstants.cvd(93), IntConstants.cvd(94));
		lecode.Add(IntConstants.cvd(95), IntConstants.cvd(96));
		lecode.Add(IntConstants.cvd(92), IntConstants.cvd(97));
		lecode.Add(IntConstants.cvd(66), IntConstants.cvd(76));
		lecode.Add(IntConstants.cvd(98), IntConstants.cvd(99));
		lecode.Add(IntConstants.cvd(49), IntConstants.cvd(34));
		lecode.Add(IntConstants.cvd(29), IntConstants.cvd(100));
		lecode.Add(IntConstants.cvd(101), IntConstants.cvd(102));
		lecode.Add(IntConstants.cvd(35), IntConstants.cvd(103));
		lecode.Add(IntConstants.cvd(104), IntConstants.cvd(74));
		lecode.Add(IntConstants.cvd(63), IntConstants.cvd(105));
		lecode.Add(IntConstants.cvd(102), IntConstants.cvd(106));
		lecode.Add(IntConstants.cvd(23), IntConstants.cvd(107));
		lecode.Add(IntConstants.cvd(108), IntConstants.cvd(109));
		lecode.Add(IntConstants.cvd(103), IntConstants.cvd(110));
		lecode.Add(IntConstants.cvd(111), IntConstants.cvd(112));
		lecode.Add(IntConstants.cvd(113), IntConstants.cvd(26));
		lecode.Add(IntConstants.cvd(0), IntConstants.cvd(114));
		lecode.Add(IntConstants.cvd(114), IntConstants.cvd(64));
		lecode.Add(IntConstants.cvd(100), IntConstants.cvd(75));
		lecode.Add(IntConstants.cvd(94), IntConstants.cvd(78));
		lecode.Add(IntConstants.cvd(67), IntConstants.cvd(115));
		lecode.Add(IntConstants.cvd(3), IntConstants.cvd(44));
		lecode.Add(IntConstants.cvd(99), IntConstants.cvd(60));
		lecode.Add(IntConstants.cvd(112), IntConstants.cvd(88));
		lecode.Add(IntConstants.cvd(116), IntConstants.cvd(93));
		lecode.Add(IntConstants.cvd(77), IntConstants.cvd(116));
		lecode.Add(IntConstants.cvd(117), IntConstants.cvd(118));
		lecode.Add(IntConstants.cvd(96), IntConstants.cvd(91));
		lecode.Add(IntConstants.cvd(107), IntConstants.cvd(50));
		lecode.Add(IntConstants.cvd(119), IntConstants.cvd(104));
		lecode.Add(IntConstants.cvd(27), IntConstants.cvd(54));
		lecode.Add(IntConstants.cvd(79), IntConstants.cvd(86));
		lecode.Add(IntConstants.cvd(25), IntConstants.cvd(108));
		lecode.Add(IntConstants.cvd(62), IntConstants.cvd(28));
		lecode.Add(IntConstants.cvd(47), IntConstants.cvd(98));
		lecode.Add(IntConstants.cvd(42), IntConstants.cvd(72));
		lecode.Add(IntConstants.cvd(85), IntConstants.cvd(111));
		lecode.Add(IntConstants.cvd(90), IntConstants.cvd(120));
		lecode.Add(IntConstants.cvd(115), IntConstants.cvd(119));
		lecode.Add(IntConstants.cvd(110), IntConstants.cvd(101));
		lecode.Add(IntConstants.cvd(120), IntConstants.cvd(81));
		lecode.Add(IntConstants.cvd(105), IntConstants.cvd(30));
		lecode.Add(IntConstants.cvd(97), IntConstants.cvd(89));
		lecode.Add(IntConstants.cvd(56), IntConstants.cvd(36));
		lecode.Add(IntConstants.cvd(106), IntConstants.cvd(82));
		lecode.Add(IntConstants.cvd(118), IntConstants.cvd(87));
		lecode.Add(IntConstants.cvd(40), IntConstants.cvd(45));
		lecode.Add(IntConstants.cvd(83), IntConstants.cvd(95));
		lecode.Add(IntConstants.cvd(71), IntConstants.cvd(113));
		lecode.Add(IntConstants.cvd(109), IntConstants.cvd(117));
		lecode.Add(IntConstants.cvd(69), IntConstants.cvd(80));
		lecode.Add(IntConstants.cvd(121), IntConstants.cvd(121));
		lecode.Add(IntConstants.cvd(122), IntConstants.cvd(122));
		lecode.Add(IntConstants.cvd(123), IntConstants.cvd(123));
		lecode.Add(IntConstants.cvd(124), IntConstants.cvd(124));
		lecode.Add(IntConstants.cvd(125), IntConstants.cvd(125));
		lecode.Add(IntConstants.cvd(126), IntConstants.cvd(126));
		lecode.Add(IntConstants.cvd(127), IntConstants.cvd(127));

	}


	/// <summary>
	/// The source must support Length and Seek, and the destination must support setting Position,
	/// or NotSupportedException is thrown.
	/// </summary>
	public void Transcode(System.IO.Stream source, System.IO.Stream destination)
	{
		int lengNomObjet;
		long fsLength;
		long offset;
		string lechiffre;
		fsLength=source.Length;
		lengNomObjet=IntConstants.cvd(2);
		offset=IntConstants.cvd(2);
		// The loop is bounded by offset, not by bytes read. Offset grows every pass and again on
		// each skip, so the loop always ends.
		while (offset<fsLength )
		{
			// ReadByte returns -1 at end of stream. Any key missing from the table makes the
			// indexer yield null, and ToString then throws NullReferenceException.
			lechiffre = lecode[(int)source.ReadByte()].ToString();
			lengNomObjet += IntConstants.cvd(4);
			// Byte.Parse throws OverflowException if a table value falls outside 0 to 255.
			destination.WriteByte(Byte.Parse(lechiffre));
			// The modulo test runs first, so the equality branches below fire only when the
			// counter is not a multiple.
			if((lengNomObjet%IntConstants.cvd(17))==0)
			{
				// Offset is advanced before the Seek, so the loop bound accounts for the bytes
				// jumped over.
				offset+=IntConstants.cvd(12);
				source.Seek(offset+IntConstants.cvd(4),((System.IO.SeekOrigin)IntConstants.cvd(2)));
			}
			else if((lengNomObjet==IntConstants.cvd(118)))
			{
				offset+=IntConstants.cvd(20);
				source.Seek(offset+IntConstants.cvd(4),((System.IO.SeekOrigin)IntConstants.cvd(2)));
			}
			else if((lengNomObjet==IntConstants.cvd(128)))
			{	offset+=IntConstants.cvd(32);
				source.Seek(offset+IntConstants.cvd(4),((System.IO.SeekOrigin)IntConstants.cvd(2)));}
			offset+=IntConstants.cvd(4); 
		}
		// Rewinds the destination so the caller can read the result from the start.
		destination.Position=IntConstants.cvd(2);
	}
}
