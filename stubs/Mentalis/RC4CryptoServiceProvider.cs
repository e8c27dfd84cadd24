// Stand-in for Org.Mentalis.Security.Cryptography, which no registry serves. It provides only the
// RC4 members PIFile calls and hands the cipher itself on to BouncyCastle's RC4Engine.
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace Org.Mentalis.Security.Cryptography
{
	public class RC4CryptoServiceProvider
	{
		private int Bits = 128;
		private byte[] KeyBytes;

		public int KeySize
		{
			get { return Bits; }
			set { Bits = value; }
		}

		public byte[] Key
		{
			get { return KeyBytes == null ? null : (byte[])KeyBytes.Clone(); }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				KeyBytes = (byte[])value.Clone();
				Bits = KeyBytes.Length * 8;
			}
		}

		// RC4 is symmetric, so both directions use the same transform.
		public ICryptoTransform CreateEncryptor()
		{
			return new RC4Transform(KeyBytes);
		}

		public ICryptoTransform CreateDecryptor()
		{
			return new RC4Transform(KeyBytes);
		}
	}

	internal class RC4Transform : ICryptoTransform
	{
		private RC4Engine Engine;

		public RC4Transform(byte[] Key)
		{
			if (Key == null)
				throw new CryptographicException("No key set.");
			Engine = new RC4Engine();
			Engine.Init(true, new KeyParameter(Key));
		}

		public int InputBlockSize
		{
			get { return 1; }
		}

		public int OutputBlockSize
		{
			get { return 1; }
		}

		public bool CanTransformMultipleBlocks
		{
			get { return true; }
		}

		public bool CanReuseTransform
		{
			get { return true; }
		}

		// Blocks carry the key stream on; TransformFinalBlock then returns to the key's initial state.
		public int TransformBlock(byte[] InputBuffer, int InputOffset, int InputCount, byte[] OutputBuffer, int OutputOffset)
		{
			CheckDisposed();
			Engine.ProcessBytes(InputBuffer, InputOffset, InputCount, OutputBuffer, OutputOffset);
			return InputCount;
		}

		public byte[] TransformFinalBlock(byte[] InputBuffer, int InputOffset, int InputCount)
		{
			CheckDisposed();
			byte[] Output = new byte[InputCount];
			Engine.ProcessBytes(InputBuffer, InputOffset, InputCount, Output, 0);
			Engine.Reset();
			return Output;
		}

		public void Dispose()
		{
			Engine = null;
		}

		private void CheckDisposed()
		{
			if (Engine == null)
				throw new ObjectDisposedException(GetType().Name);
		}
	}
}
