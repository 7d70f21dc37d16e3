// Stand-in: the UI libraries that the plug-in imports, of which it uses nothing; no registry here serves them.
namespace Sunny.UI { }
namespace Serenity { }
