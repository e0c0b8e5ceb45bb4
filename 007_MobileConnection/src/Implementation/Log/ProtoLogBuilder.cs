/*
 * Renders a protobuf object as indented text: a new line, the type name, an opening brace, then
 * one name=value line per property, with nested loggable objects written by child builders one tab
 * deeper.
 */
using System;
using System.Text;
using Core.Protobuf.Common;
using Core.Tools.Application.Configuration;

namespace Mobile.Connection.Implementation.Log
{
	public class ProtoLogBuilder : ProtoLogBuilderBase
	{
		private readonly string _newLine = Environment.NewLine;
		private readonly int _level;
		private readonly IShowDevelopmentFeatures _showDevelopmentFeatures;
		private readonly string _tabPrefix;
		private readonly IVerboseLoggingProvider _verboseLoggingProvider;

		public ProtoLogBuilder(object protoObject, IShowDevelopmentFeatures showDevelopmentFeatures,
			IVerboseLoggingProvider verboseLoggingProvider)
			: this(protoObject, 0, showDevelopmentFeatures, verboseLoggingProvider)
		{
		}

		private ProtoLogBuilder(object protoObject, int level, IShowDevelopmentFeatures showDevelopmentFeatures,
			IVerboseLoggingProvider verboseLoggingProvider)
			: base(showDevelopmentFeatures, verboseLoggingProvider)
		{
			_showDevelopmentFeatures = showDevelopmentFeatures;
			_verboseLoggingProvider = verboseLoggingProvider;
			_level = level;

			// Level 2 gives a prefix of two tabs; every new line starts with it and property lines
			// add one more tab, so names sit one step inside the brace. The header is written here
			// in the constructor, so property calls always follow it.
			var tabPrefix = new StringBuilder();
			tabPrefix.Append('\t', level);
			_tabPrefix = tabPrefix.ToString();

			var typeName = protoObject.GetType().Name;
			AppendNewLine();
			AppendString(typeName);
			AppendNewLine();
			AppendString("{");
		}

		private void AppendNewLine()
		{
			AppendString(_newLine);
			AppendString(_tabPrefix);
		}

		public override IProtoLogBuilder Property<T>(T value, string name)
		{
			AppendNewLine();
			AppendChar('\t');
			AppendString(name);
			AppendChar('=');
			AppendValue(value);

			return this;
		}

		/// <summary>
		/// A nested object gets a builder at this level plus one, with the same settings, so its
		/// whole block is indented one tab further.
		/// </summary>
		protected override IProtoLogBuilder CreateLoggerFor(ILoggableProtoObject protoObject)
		{
			return new ProtoLogBuilder(protoObject, _level + 1, _showDevelopmentFeatures, _verboseLoggingProvider);
		}

		/// <summary>
		/// A final new line with the current prefix is written before the base class builds the
		/// text.
		/// </summary>
		public override StringBuilder Build()
		{
			AppendNewLine();
			return base.Build();
		}
	}
}
