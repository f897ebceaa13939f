// Stand-in for UnityEngine.Matrix4x4: a 4x4 transform matrix (row-major fields).
namespace UnityEngine
{
	public struct Matrix4x4
	{
		readonly float[] m;

		Matrix4x4(float[] values) { m = values; }

		/// <summary>
		/// A default matrix reads as identity here, unlike Unity, where a default matrix is all
		/// zeros.
		/// </summary>
		public float this[int row, int column] { get { return m == null ? (row == column ? 1f : 0f) : m[row * 4 + column]; } }

		internal static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 x = q * new Vector3(s.x, 0f, 0f), y = q * new Vector3(0f, s.y, 0f), z = q * new Vector3(0f, 0f, s.z);
			return new Matrix4x4(new float[] { x.x, y.x, z.x, pos.x, x.y, y.y, z.y, pos.y, x.z, y.z, z.z, pos.z, 0, 0, 0, 1 });
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			float[] r = new float[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++) r[i * 4 + j] += a[i, k] * b[k, j];
			return new Matrix4x4(r);
		}
	}
}
