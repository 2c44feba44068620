namespace PathologicalGames
{
	/// <summary>
	/// An object that holds all of the SpawnPools that currently
	/// exist. Just like there is always only one static Physics class, in
	/// PoolManager, there can only be one singleton SpawnPools_Dict.
	/// </summary>
	public static class PoolManager
	{
		/// <summary>
		/// Readonly, so every caller always shares this one dictionary.
		/// </summary>
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}
}
