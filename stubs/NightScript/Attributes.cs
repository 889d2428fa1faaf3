// Stand-in for the NightScript visual-scripting framework: the attributes that tell its node editor
// how to show a command. They have no behaviour here.
using System;

namespace VelveZo.NightScript
{
	public class CommandCategory : Attribute
	{
		public CommandCategory(string category) { }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ParameterClassType : Attribute
	{
		public ParameterClassType(string parameter, string className) { }
		public ParameterClassType(string parameter, string className, Type valueType) { }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ParamDisplayName : Attribute
	{
		public ParamDisplayName(string parameter, string displayName) { }
	}

	public class NodeWidth : Attribute
	{
		public NodeWidth(int width) { }
	}

	public class Depricated : Attribute { }

	public class HideNextLastPorts : Attribute { }

	public class AlwaysActive : Attribute { }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class HideParamPort : Attribute
	{
		public HideParamPort(string parameter) { }
	}

	public class HideDefaultNextNode : Attribute { }

	public class MultipleChoiceNode : Attribute
	{
		public MultipleChoiceNode(params string[] choices) { }
	}

	public class VariableChoiceNode : Attribute
	{
		public VariableChoiceNode(string listParameter, float top, float spacing) { }
	}

	public class NodePainterType : Attribute
	{
		public NodePainterType(string painter) { }
	}

	public class DisableCopies : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class GlobalVariableBool : Attribute { }
}
