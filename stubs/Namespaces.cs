// Stand-in for the host's namespaces that src/ imports but whose types it never uses. A namespace
// of a referenced assembly is only seen when it holds a type, so each holds an internal marker.
namespace Grasshopper.Getters { internal class Marker { } }
namespace Grasshopper.Documentation { internal class Marker { } }
namespace Grasshopper.GUI.Gradient { internal class Marker { } }
namespace Grasshopper.GUI.Canvas.Interaction { internal class Marker { } }
namespace Grasshopper.Kernel.Parameters { internal class Marker { } }
namespace Rhino.Collections { internal class Marker { } }
namespace Rhino.Geometry.Collections { internal class Marker { } }
