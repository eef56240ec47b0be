// Namespaces that the using lines name and that hold nothing the program uses.
namespace TaskProcessor.Tasking { }
namespace TaskProcessor.Tracing { }
namespace TaskProcessor.Communicator { }
namespace Orc { }
namespace ToXXX.Stages { }
namespace ToXXX.Composer { }
namespace ToXXX.Consumers { }
namespace Utils.Serialization { }
namespace Utils.Gfx { }
namespace Utils.Measurement { }
