namespace MyData.Data
{
	using System;

	// Base of the generated table classes: one instance is one row, filled from the current row of a query.
	public abstract class AData
	{
		protected abstract void OnSetData(SQLiteQuery _query);

		public void SetData(SQLiteQuery _query)
		{
			OnSetData(_query);
		}

		public abstract Type GetKey1Type();
	}

	public abstract class ASingleKeyData : AData
	{
	}

	public abstract class ADoubleKeyData : AData
	{
		public abstract Type GetKey2Type();
	}

	public abstract class ATripleKeyData : ADoubleKeyData
	{
		public abstract Type GetKey3Type();
	}
}
