// Stand-in for the host's namespaces that src/ imports without using their types (each holds a marker, or it would not be seen).
namespace Grasshopper.Getters { internal class Marker { } }
namespace Grasshopper.Documentation { internal class Marker { } }
namespace Grasshopper.GUI.Gradient { internal class Marker { } }
namespace Grasshopper.GUI.Canvas.Interaction { internal class Marker { } }
namespace Grasshopper.Kernel.Parameters { internal class Marker { } }
namespace Rhino.Collections { internal class Marker { } }
namespace Rhino.Geometry.Collections { internal class Marker { } }
