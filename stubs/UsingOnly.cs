// The plug-in names these host namespaces in using lines only; each holds one marker type so the
// namespace exists. None of them is used.
namespace Ansys.Common.Interop.AnsNmf { internal class Marker { } }
namespace Ansys.Common.Interop.AnsXmlSerializer { internal class Marker { } }
namespace Ansys.Common.Interop.AnsWbXml { internal class Marker { } }
namespace Ansys.Common.Interop.AnsDma { internal class Marker { } }
namespace Ansys.Common.Interop.ANSYSCore { internal class Marker { } }
namespace Ansys.Common.Interop.DSApplicationScripting { internal class Marker { } }
namespace Ansys.Common.Interop.DSMath { internal class Marker { } }
namespace Ansys.Common.Interop.DSSheetsScripting { internal class Marker { } }
namespace Ansys.Common.Interop.MechanicalObjects { internal class Marker { } }
namespace Ansys.Common.Interop.CaeSolution { internal class Marker { } }
