// Namespaces that LevelSet.cs (EltaTia, EltaTia.InputFix) and Board.cs (MUtility) import. Nothing
// in them is used, so they are declared empty.

namespace EltaTia
{
}

namespace EltaTia.InputFix
{
}

namespace MUtility
{
}
