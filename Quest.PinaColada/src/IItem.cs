using System;

namespace Quest.PinaColada
{
  /// <summary>
  /// Carries no Guid or interface type attribute, so COM exposure follows the assembly defaults.
  /// </summary>
  public interface IItem
  {
    // @ ID
    string ID {get; set;}

    // @ ParentID
    string ParentID {get; set; }

	// @ Body
	object Body {get;}

	// @ Subject
	string Subject {get;}

    // @ Type
    string Type {get;}

    // @ IsBinary
    bool IsBinary {get; set;}

    // @ TimeCreated
    DateTime TimeCreated {get;}

    // @ TimeLastModified
	DateTime TimeLastModified {get;}

    // @ creator \sid
    string getCreatorSID(string DCName);

	// @ modifier \sid
	string getModifierSID(string DCName);

    //@field value
    object GetFieldValue(string fieldName, bool isCustomField);

    // @ getBinaryData
    byte[] GetBinaryData();

    // @ getBinaryObject
    BinaryObject GetBinaryObject();

    // @ SubItems
    ItemCollection SubItems {get; set;}
	}
}
