using System;
using System.Collections.Generic;
using System.Windows.Forms;

///\brief Implémentation du calcul AES
class AesCipher
{
	public const Int32 BlockSize  = 16; ///< Taille en byte d'un blocs données pour AES
	public const Int32 KeySize    = 16; ///< Taille en byte de la clé
	public const Int32 RoundCount = 10; ///< Number of rounds used in the cipher
	private readonly byte[] sBox;
	private readonly byte[] invSBox;
	private readonly byte[] Rcon;
	private byte[] cle;
	private byte[][] expandedKeys;

	public const byte ReductionByte = 27; ///< Polynome pour GF | 283 = 256 + 27 = 2^8 + ReductionByte
	public const ushort IrreduciblePolynomial = 283; ///< valeur de la division de GF
	private byte[] gf_mul_8;
	private byte[] gf_mul_32;

	///\brief Constructeur: calcule la S-box (inverse dans GF(2^8) puis transformation affine), Rcon et les tables de gf_mul
	public AesCipher()
	{
		sBox = new byte[256];
		invSBox = new byte[256];
		for (int i = 0; i < 256; ++i)
		{
			int inv = 0;
			// The inverse is found by brute force. For 0 the loop does not run, so 0 keeps inverse
			// 0 and maps to 0x63.
			for (int j = 1; i != 0 && inv == 0; ++j)
			{
				if (gf_product((byte)i, (byte)j) == 1) inv = j;
			}
			int s = inv ^ 0x63;
			// The affine step XORs 0x63 with the inverse and its left rotations by 1 to 4. For
			// input 1 this gives 1^2^4^8^16 ^ 0x63 = 0x7C.
			for (int k = 1; k < 5; ++k) s ^= ((inv << k) | (inv >> (8 - k))) & 0xFF;
			sBox[i] = (byte)s;
			invSBox[s] = (byte)i;
		}
		Rcon = new byte[RoundCount];
		Rcon[0] = 1;
		// Successive doublings give 1, 2, 4 up to 0x80, then 0x1B and 0x36 after reduction.
		for (int i = 1; i < RoundCount; ++i) Rcon[i] = gf_double(Rcon[i - 1]);
		// gf_mul_8[h] reduit les bits 8 a 10 (h) d'un produit, gf_mul_32 porte les facteurs 11, 13, 9, 14 de InvMixColumns
		gf_mul_8 = new byte[8];
		// Each entry XORs 27 shifted by the overflow bit's position. Bit 8 gives 27, bit 9 gives
		// 54 and bit 10 gives 108, so h = 5 gives 27 ^ 108 = 119.
		for (int h = 0; h < 8; ++h) for (int k = 0; k < 3; ++k) if ((h >> k & 1) != 0) gf_mul_8[h] ^= (byte)(ReductionByte << k);
		gf_mul_32 = new byte[7];
		for (int i = 0; i < 7; ++i) gf_mul_32[i] = new byte[] { 11, 13, 9, 14 }[i % 4];
		expandedKeys = new byte[RoundCount + 1][];
		for (int i = 0; i <= RoundCount; ++i) expandedKeys[i] = new byte[KeySize];
	}

	///\brief Produit dans GF(2^8)
	private byte gf_product(byte a, byte b)
	{
		byte p = 0;
		for (; b != 0; b >>= 1, a = gf_double(a)) if ((b & 1) != 0) p ^= a;
		return p;
	}

	///\brief Getter de la clé
	///\return Retourne cle
	public byte[] Key
	{
		get { return cle; }
		set
		{
			// Other values are ignored without error. The round keys are derived only here, so
			// later edits to the assigned array do not change them.
			if (value != null && value.Length == 16)
			{
				cle = value;
				System.Array.Copy(cle, expandedKeys[0], 16);
				for (int i = 0; i < RoundCount; ++i)
				{
					System.Array.Copy(expandedKeys[i], expandedKeys[i + 1], 16);
					KeyExpandCore(expandedKeys[i + 1], i);
				}
			}
		}
	}

	///\brief Getter de expandKey
	///\return Retourne expandedKey
	public byte[][] RoundKeys
	{
		get { return expandedKeys; }
	}

	///\brief Fonction de KeyExpand sur un mot de 4 octets
	///\param[out] word Tableau d'octets
	///\param[in] round Indice du tour
	private void KeyExpandCore(ref byte[] word, int round)
	{
		// Valid rounds are limited to the 10 Rcon entries.
		if (round < 0 || round > 9)
		{
			return;
		}
		byte tmp = word[0];
		word[0] = (byte)(sBox[word[1]] ^ Rcon[round]);
		word[1] = sBox[word[2]];
		word[2] = sBox[word[3]];
		word[3] = sBox[tmp];
	}

	///\brief Fonction de KeyExpand
	///\param[out] roundKey Tableau d'octets
	///\param[in] round Indice du tour
	private void KeyExpandCore(byte[] roundKey, int round)
	{
		byte[] tmp;

		tmp = new byte[4];
		// Only the last word, bytes 12 to 15, goes through rotation, S-box and Rcon.
		System.Array.Copy(roundKey, 12, tmp, 0, 4);
		KeyExpandCore(ref tmp, round);
		for(int i = 0; i < 4; ++i)
		{
			roundKey[i] ^= tmp[i];
		}
		for(int i = 4; i < roundKey.Length; ++i)
		{
			// Ascending order is required: each word XORs the word before it after that word has
			// already been updated, which gives w[i] = w[i-1] ^ w[i-4].
			roundKey[i] ^= roundKey[i - 4];
		}
	}

	///\brief Fonction de ShiftRows
	///\param[out] state Tableau d'octets
	private void ShiftRows(ref byte[] state)
	{
		// The state is column-major with index = column*4 + row. Row 1 rotates by one, row 2 by
		// two and row 3 by three.
		byte tmp = state[1];
		state[1] = state[5];
		state[5] = state[9];
		state[9] = state[13];
		state[13] = tmp;

		tmp = state[2];
		state[2] = state[10];
		state[10] = tmp;
		tmp = state[6];
		state[6] = state[14];
		state[14] = tmp;

		tmp = state[15];
		state[15] = state[11];
		state[11] = state[7];
		state[7] = state[3];
		state[3] = tmp;
	}

	///\brief Fonction de InvShiftRows
	///\param[out] state Tableau d'octets
	private void InvShiftRows(ref byte[] state)
	{
		byte tmp = state[1];
		state[1] = state[13];
		state[13] = state[9];
		state[9] = state[5];
		state[5] = tmp;

		tmp = state[2];
		state[2] = state[10];
		state[10] = tmp;
		tmp = state[6];
		state[6] = state[14];
		state[14] = tmp;

		tmp = state[15];
		state[15] = state[3];
		state[3] = state[7];
		state[7] = state[11];
		state[11] = tmp;
	}

	///\brief Fonction de multiplication par 2 dans GF
	///\param[in] value octet
	///\param[in] reduction octet de réduction
	///\return Retourne l'octet obtenu
	private byte gf_double(byte value, byte reduction = ReductionByte)
	{
		if(value < 0x80)
		{
			return (byte)(value << 1);
		}
		else
		{
			return (byte)((value << 1) ^ reduction);
		}
	}

	///\brief Fonction de multiplication dans GF par 9, 11, 13 ou 14
	///\param[in] value octet
	///\param[in] factor facteur
	///\return Retourne l'octet
	private byte gf_mul(byte value, byte factor)
	{
		// Every factor contains 8. The ones bit goes to 9, 11 and 13, the fours bit to 13 and 14,
		// and the twos bit to 11 and 14. The result can reach bit 10, which is why it is kept in
		// an int until reduced.
		int tmp = value << 3;

		if(factor != 14)
		{
			tmp ^= value;
		}
		if(factor > 12)
		{
			tmp ^= value << 2;
		}
		if((factor & 2) != 0)
		{
			tmp ^= value << 1;
		}

		// Bits 8 to 10 index the reduction table, and the cast below drops them once their reduced
		// value has been XORed in.
		byte tmpo = gf_mul_8[tmp >> 8];
		if(tmpo != 0)
		{
			return (byte)(tmp ^ tmpo);
		}
		else
		{
			return (byte)tmp;
		}
	}

	///\brief Fonction de MixColumns
	///\param[out] state Tableau d'octets
	private void MixColumns(ref byte[] state)
	{
		byte[] temp = new byte[4];
		for(int column = 0; column < 4; ++column)
		{
			int i = column * 4;
			temp[0] = (byte)(gf_double(state[i], ReductionByte) ^ (gf_double(state[i + 1], ReductionByte) ^ state[i + 1]) ^ state[i + 2] ^ state[i + 3]);
			temp[1] = (byte)(gf_double(state[i + 1], ReductionByte) ^ (gf_double(state[i + 2], ReductionByte) ^ state[i + 2]) ^ state[i + 3] ^ state[i]);
			temp[2] = (byte)(gf_double(state[i + 2], ReductionByte) ^ (gf_double(state[i + 3], ReductionByte) ^ state[i + 3]) ^ state[i] ^ state[i + 1]);
			temp[3] = (byte)(gf_double(state[i + 3], ReductionByte) ^ (gf_double(state[i], ReductionByte) ^ state[i]) ^ state[i + 1] ^ state[i + 2]);
			System.Array.Copy(temp, 0, state, i, 4);
		}
	}

	///\brief Fonction de InvMixColumns
	///\param[out] state Tableau d'octets
	private void InvMixColumns(ref byte[] state)
	{
		byte[] temp = new byte[4];
		for(int column = 0; column < 4; ++column)
		{
			int i = column * 4;
			for(int row = 0; row < 4; ++row)
			{
				int k = 3 - row;
				// The window of four factors starting at 3 - row rotates 14, 11, 13, 9 one step
				// per row. Row 0 uses 14, 11, 13, 9 and row 1 uses 9, 14, 11, 13.
				temp[row] = (byte)(gf_mul(state[i], gf_mul_32[k]) ^ gf_mul(state[i + 1], gf_mul_32[k + 1]) ^ gf_mul(state[i + 2], gf_mul_32[k + 2]) ^ gf_mul(state[i + 3], gf_mul_32[k + 3]));
			}
			System.Array.Copy(temp, 0, state, i, 4);
		}
	}

	///\brief Fonction de EncryptBlock
	///\param[in] input Tableau d'octets
	///\param[out] output Bloc chiffré
	///\return Retourne l'indice du dernier octet traité
	private int EncryptBlock(byte[] input, ref byte[] output)
	{
		int last = 0;
		input.CopyTo(output, 0);
		for (int i = 0; i < 16; ++i)
		{
			output[i] ^= RoundKeys[0][i];
		}
		for (int round = 0; round < RoundCount; ++round)
		{
			for (int i = 0; i < 16; ++i)
			{
				output[i] = sBox[output[i]];
			}
			ShiftRows(ref output);
			// The final round skips MixColumns.
			if (round < 9)
			{
				MixColumns(ref output);
			}
			for (int i = 0; i < 16; ++i)
			{
				output[i] ^= RoundKeys[round + 1][i];
				last = i;
			}
		}
		return last;
	}

	///\brief Fonction de DecryptBlock
	///\param[in] input Tableau d'octets
	///\param[out] output Bloc déchiffré
	///\return Retourne 0
	private int DecryptBlock(byte[] input, ref byte[] output)
	{
		input.CopyTo(output, 0);
		for (int round = 0; round < RoundCount; ++round)
		{
			for (int i = 0; i < 16; ++i)
			{
				output[i] ^= RoundKeys[RoundCount - round][i];
			}
			// The first pass undoes the final encryption round, which had no MixColumns.
			if (round > 0)
			{
				InvMixColumns(ref output);
			}
			InvShiftRows(ref output);
			for (int i = 0; i < 16; ++i)
			{
				output[i] = invSBox[output[i]];
			}
		}
		for (int i = 0; i < 16; ++i)
		{
			output[i] ^= RoundKeys[0][i];
		}
		return 0;
	}

	///\brief Chiffre un tableau d'octets, le dernier bloc est complété par des zéros
	///\param[in] input Données en clair
	///\param[out] output Données chiffrées
	///\return Retourne la fin du dernier bloc écrit, 0 en cas d'erreur
	public int Encrypt(byte[] input, ref byte[] output)
	{
		if (input == null || output == null || output.Length < input.Length)
		{
			return 0;
		}
		int remainder = input.Length % 16;
		int blocks = input.Length / 16 + (remainder > 0 ? 1 : 0);
		if (output.Length / 16 < blocks)
		{
			return 0;
		}
		// From here on, blocks counts only full blocks. The remainder is zero-padded below, so
		// output must hold the rounded-up size.
		blocks = input.Length / 16;

		byte[] block = new byte[16];
		int offset = 0;
		for (int i = 0; i < blocks; ++i)
		{
			offset = i * 16;
			System.Array.Copy(input, offset, block, 0, 16);
			// The input and output can be the same array because EncryptBlock copies first and
			// then works in place.
			EncryptBlock(block, ref block);
			System.Array.Copy(block, 0, output, offset, 16);
		}
		if (remainder > 0)
		{
			offset = blocks * 16;
			System.Array.Copy(input, offset, block, 0, remainder);
			for (int i = remainder; i < 16; ++i)
			{
				block[i] = 0;
			}
			EncryptBlock(block, ref block);
			System.Array.Copy(block, 0, output, offset, 16);
		}
		return offset + 16;
	}

	///\brief Déchiffre un tableau d'octets bloc par bloc
	///\param[in] input Données chiffrées
	///\param[out] output Données en clair
	///\return Retourne la fin du dernier bloc écrit, 0 en cas d'erreur
	public int Decrypt(byte[] input, ref byte[] output)
	{
		if (output == null || input == null)
		{
			return 0;
		}
		// Trailing bytes that do not fill a block are ignored, and the zero padding is not
		// removed.
		int blocks = input.Length / 16;
		if (output.Length / 16 < blocks)
		{
			return 0;
		}

		byte[] block = new byte[16];
		int offset = 0;
		for (int i = 0; i < blocks; ++i)
		{
			offset = i * 16;
			System.Array.Copy(input, offset, block, 0, 16);
			DecryptBlock(block, ref block);
			System.Array.Copy(block, 0, output, offset, 16);
		}
		return offset + 16;
	}
}
