// Stand-in for host namespaces that the plug-in's files import without using any of their types.
namespace Siemens.Automation.UI.Basics { internal class NamespaceHolder { } } // imported by CustomeFileNameTextBoxAdapter
namespace Siemens.Automation.UI.Common { internal class NamespaceHolder { } } // imported by CustomeFileNameTextBoxAdapter
namespace Siemens.Automation.ObjectFrame.Meta { internal class NamespaceHolder { } } // imported by the views
namespace Siemens.Automation.ObjectFrame.CoreNav { internal class NamespaceHolder { } } // imported by the business logic
namespace Siemens.Automation.CommonServices.TypeManager { internal class NamespaceHolder { } } // imported by the views
namespace Siemens.Automation.CommonServices.Document { internal class NamespaceHolder { } } // imported by TargetConfigurationConnectionMapping
