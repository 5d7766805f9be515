/*
 * Defines the exception that the schematic classes throw, pairing a SchematicExceptionType with a
 * message. Constructors given only a type look the message up in the resource strings through
 * TypeToDiagnosticMessage, while the standard exception constructors that take no type record
 * UnknownIssue. The type is kept in a private readonly field and never changes after construction.
 */
using System;
using System.Runtime.Serialization;

namespace SchematicDefinition
{
  [Serializable()]
  internal class SchematicException : Exception
  {
    private readonly SchematicExceptionType _eType;


    /// <summary>
    /// The message is fixed by the type. For example, InvalidNode, which the Node setters throw,
    /// yields Properties.Resources.InvalidNode.
    /// </summary>
    public SchematicException(SchematicExceptionType Type) : base(TypeToDiagnosticMessage(Type))
    {
      _eType = Type;
    }

    public SchematicException(SchematicExceptionType Type, string Message) : base(Message)
    {
      _eType = Type;
    }


    public SchematicException(SchematicExceptionType Type, string Message, Exception InnerException)
      : base(Message, InnerException)
    {
      _eType = Type;
    }

    /// <summary>
    /// The type comes from the caller, not from Info. Only the base Exception state is restored
    /// from the stream.
    /// </summary>
    public SchematicException(SchematicExceptionType Type, SerializationInfo Info, StreamingContext Context)
      : base(Info, Context)
    {
      _eType = Type;
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="SchematicException"/> class.
    /// </summary>
    public SchematicException()
    {
      // No type is given here, so UnknownIssue stands in as the type.
      _eType = SchematicExceptionType.UnknownIssue;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SchematicException"/> class.
    /// </summary>
    public SchematicException(string message)
      : base(message)
    {
      _eType = SchematicExceptionType.UnknownIssue;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SchematicException"/> class.
    /// </summary>
    public SchematicException(string message, Exception innerException)
      : base(message, innerException)
    {
      _eType = SchematicExceptionType.UnknownIssue;
    }


    /// <summary>
    /// Types with no case here fall to default and get the UnknownIssue text. These include
    /// CoreCount, ScreenCount, CoreName, ScreenName, TerminalNameSideConflict and
    /// NoUniqueTerminalNames, which Schematic throws. So a side conflict caught in
    /// CheckTerminalNames shows the UnknownIssue text in its message box.
    /// </summary>
    private static string TypeToDiagnosticMessage(SchematicExceptionType Type)
    {
      switch (Type)
      {
        case SchematicExceptionType.NameTooLong:
          return Properties.Resources.NameTooLong;
        case SchematicExceptionType.NameTooShort:
          return Properties.Resources.NameTooShort;
        case SchematicExceptionType.StringFormat:
          return Properties.Resources.StringFormat;
        case SchematicExceptionType.TooManyParts:
          return Properties.Resources.TooManyParts;
        case SchematicExceptionType.UnknownCoreSide:
          return Properties.Resources.UnknownCoreSide;
        case SchematicExceptionType.WindingCoreName:
          return Properties.Resources.WindingCoreName;
        case SchematicExceptionType.WindingCoreSideAgreement:
          return Properties.Resources.WindingCoreSideAgreement;
        case SchematicExceptionType.WindingHighLowName:
          return Properties.Resources.WindingHighLowName;
        case SchematicExceptionType.WindingPartNumberAgreement:
          return Properties.Resources.WindingPartNumberAgreement;
        case SchematicExceptionType.WindingScreenName:
          return Properties.Resources.WindingScreenName;
        case SchematicExceptionType.InvalidCharacter:
          return Properties.Resources.InvalidCharacter;
        case SchematicExceptionType.InvalidNode:
          return Properties.Resources.InvalidNode;
        default:
          return Properties.Resources.UnknownIssue;
      }
    } // TypeToDiagnosticMessage
  }
}
