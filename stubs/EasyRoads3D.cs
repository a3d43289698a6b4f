// Stand-in for the EasyRoads3D road editor's namespace: Traffic names it and uses nothing from it. A namespace
// reaches another library only through a type, so it holds one that nothing uses.
namespace EasyRoads3D
{
	class Road { }
}
