namespace GeometryGame
{
#if WINDOWS || XBOX || LINUX || MONOMAC
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main(string[] args)
		{
			using (GeometryGame game = new GeometryGame())
			{
				game.Run();
			}
		}
	}
#endif
}
