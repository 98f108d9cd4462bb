// Stand-in for the EZ Sound namespace (EZ_Sound): three scripts import it and use nothing; a namespace needs a type to be seen from another assembly.
namespace EZ_Sound
{
	internal static class Imported
	{
	}
}
