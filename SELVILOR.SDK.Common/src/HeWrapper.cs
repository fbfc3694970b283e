using System;
using System.Reflection;
using System.Collections.Generic;
using SuperCommon;

namespace SELVILOR.SDK.Common
{
//---------------------------------------------------------------------------------------------------------------------------
//This is the enum wrapper which allows us to call most of the enum auxiliary functions when inside a generic class
//(this is why we have to call through the "wrapper". #cSharpBelike.
//---------------------------------------------------------------------------------------------------------------------------
public class HeWrapper<T> where T : struct, IConvertible
{
  //Constructors
  public HeWrapper() {
    // default(T) is the value 0, which matches the null element only when the attribute's
    // nullValue is 0.
    Value = default(T);
  }
  public HeWrapper(T enumVal) { _value = enumVal; }
  //Private variables
  T _value;
  //static variables (unchanging )
  static HeirarchicalEnumAttribute att = null;
  static Type[] enums = null; //Note that by ASSUMPTION the HeirarchicalEnum is an ordered list where each value is contained within the value before it
  static int[] masks = null; //Take the din out of some numbers and let others handle the software...simple number crunching bitwise shloom
  static int nullValue = 0; //Only represents null for type int (which every enum really represents better)

  //Non-static accessor
  public T Value
  {
    get { return _value; }
    set { _value = value; }
  }
  //------------------------------------------ BEGIN CALLING METHODS THROUGH HEWRAPPER FUNCTIONS ----------------------------------
  //We can call the static versions for free access to enums without creating an instance of HeWrapper
  //i.e   GeographicArea test = HeWrapper<GeographicArea>.ToEnumValue("New west");
  //or we can call the instantiated version to operate     on an instance of HeWrapper<GeographicArea> test. Ex.  var retVal =  test.GetRank();

  //--------------------------PUBLIC DYNAMIC CONVENIENCE METHODS, These are not static methods, they manipulate an instance's internal value, changing that instance-----------------------------

  //Get's the rank of the enumeration for the internal value of the class
  public int GetRank() { return HeWrapper<T>.GetRank(_value); }
    // Get's the parent of this instance
#pragma warning disable 108
  public T GetParent() { return HeWrapper<T>.GetParent(_value); }
#pragma warning restore 108
    // Get's the ancestor of this element at a certain level.
  public T GetAncestor(int absoluteLevel) { return HeWrapper<T>.GetAncestor(_value, absoluteLevel); }
    // Get's the ancestor of this element at a certain level RELATIVE to this element's level. 
    // i.e. GetAncestorRelative(-1) returns this element's parent, -2 returns parent and grandparent,...etc.
  public T GetAncestorRelative(int relativeLevel) { return HeWrapper<T>.GetAncestorRelative(_value, relativeLevel); }
    // Returns a list of all of this instance's siblings, maybe you may want this element in the list as well,
    // The inclusive value returns this element  as part of the list as well, so all nodes that are brothers/sisters of this element
  public List<T> GetSiblings(bool inclusive) { return HeWrapper<T>.GetSiblings(_value, inclusive); }
    //Returns all of the children of the current instance 
  public List<T> GetChildren() { return HeWrapper<T>.GetChildren(_value); }
    // Returns all descendants of the current instance at the absolute level provided.
  public List<T> GetDescendants(int absoluteLevel) { return HeWrapper<T>.GetDescendants(_value, absoluteLevel); }
    // Returns all relatives at RELEATIVE level
  public List<T> GetDescendantsRelative(int relativeLevel) { return HeWrapper<T>.GetDescendantsRelative(_value, relativeLevel); }
    //Returns either the ancestor of this element or the relative at a level specified
  public List<T> GetRelatives(int relativeLevel) { return HeWrapper<T>.GetRelatives(_value, relativeLevel); }
    //Checks whether value provided is a child of our element
  public Boolean IsChild(T possibleChildEnumVal) { return HeWrapper<T>.IsChild(_value, possibleChildEnumVal); }
    //Checks whether value provided is a child or is this element.
  public Boolean IsChildOrSelf(T possibleChildEnumVal) { return HeWrapper<T>.IsChildOrSelf(_value, possibleChildEnumVal); }
    //Checks whether value provided is a descendant of our element
  public Boolean IsDescendant(T possibleDescendantEnumVal) { return HeWrapper<T>.IsDescendant(_value, possibleDescendantEnumVal); }
    //Checks whether value provided is a Descendant or is this element.
  public Boolean IsDescendantOrSelf(T possibleDescendantEnumVal) { return HeWrapper<T>.IsDescendantOrSelf(_value, possibleDescendantEnumVal); }
    //Checks whether value provided is a Parent of this element
  public Boolean IsParent(T possibleParentEnumVal) { return HeWrapper<T>.IsParent(_value, possibleParentEnumVal); }
    //Checks whether value provided is a Parent of this element
  public Boolean IsParentOrSelf(T possibleParentEnumVal) { return HeWrapper<T>.IsParentOrSelf(_value, possibleParentEnumVal); }
    //Checks whether value provided is an Ancestor of this element
  public Boolean IsAncestor(T possibleAncestorEnumVal) { return HeWrapper<T>.IsAncestor(_value, possibleAncestorEnumVal); }
    //Checks whether value provided is an Ancestor of this element
  public Boolean IsAncestorOrSelf(T possibleAncestorEnumVal) { return HeWrapper<T>.IsAncestorOrSelf(_value, possibleAncestorEnumVal); }
    //Checks whether passed value is a sibling of this element
  public Boolean IsSibling(T possibleSiblingEnumVal) { return HeWrapper<T>.IsSibling(_value, possibleSiblingEnumVal); }
    ///Checks whether passed value is a sibling of this element or is this element
  public Boolean IsSiblingOrSelf(T possibleSiblingEnumVal) { return HeWrapper<T>.IsSiblingOrSelf(_value, possibleSiblingEnumVal); }
    //Gets an atom name at a certain level given absolute level as a string, Ex say we are passed pennsylvania.
    // Then getLevelName(2) would return "CENTRALATLANTIC", while you could also call GetLevelName(3) to return "CENLELPENNSYLVANIA"
  public String GetAtomName(int absoluteLevel) { return HeWrapper<T>.GetAtomName(_value, absoluteLevel); }
    //Gets a level at an atom for a certain level as an Enum object  
  public Enum GetAtomValue(int absoluteLevel) { return HeWrapper<T>.GetAtomValue(_value, absoluteLevel); }
    //Checks to see if the atom in this value matches any of the atoms passed in the arrayToCheck
  public Boolean AtomIsIn(int absoluteLevel, Enum[] arrayToCheck) { return HeWrapper<T>.AtomIsIn(_value, absoluteLevel, arrayToCheck); }
    //Checks to see if the atom in this value does not match any of the atoms passed in the arrayToCheck
  public Boolean AtomIsNotIn(int absoluteLevel, Enum[] arrayToCheck) { return HeWrapper<T>.AtomIsNotIn(_value, absoluteLevel, arrayToCheck); }
  //------------------------------ FROM DISPLAY WRAPPER
  public string GetDisplayName() { return DisplayWrapper<T>.GetDisplayName(_value); }
  //------------------------------ FROM EXTERNAL ENUM WRAPPER
  /// <summary>
  /// Converts an instance's enum to an external enum mapping. 
  /// Note that although the 2 could have different types, they must have the same numericvalue defined in their respective enums.
  /// You can access the value by datatype, types automatically convert on the copy. 
  /// 
  /// Note that you can also get the external value by calling value.value
  /// </summary>
  /// <returns>Returns the converted value</returns>
  public Enum ConvertToExternal() { return ExternalEnumWrapper<T>.ConvertToExternal(_value); }

  //------------------------------------------ END CALLING METHODS THROUGH HEWRAPPER FUNCTIONS ----------------------------

  //------------------------------------------ STATIC FUNCTIONS
  //----------------------Setup the wrapper's data structures first-----------------------
  static HeWrapper()
  {
    // This runs once per closed type T, on first use. Any exception thrown here reaches callers
    // wrapped in a TypeInitializationException, and the type stays unusable afterwards.
    HeirarchicalEnumAttribute[] attArr = (HeirarchicalEnumAttribute[])typeof(T).GetCustomAttributes(typeof(HeirarchicalEnumAttribute), false);
    if (attArr.Length == 1)
    {
      att = attArr[0];
      // levels[i] and masks[i] together describe level i + 1, counting from the root.
      enums = att.levels;
      masks = att.masks;
      nullValue = att.nullValue;
    }
    else { throw new Exception("The Enum is not decorated with the HeirarchicalEnum Attribute."); }
    // The two arrays are read with the same index throughout, so their lengths must agree.
    if (enums.Length != masks.Length)
    {
      throw new Exception("The Enum does not have equal numbers of masks and enum type declarations in the HeirarchicalEnum attrubute declaration.");

    }
  }

  //Total number of levels without the null(0) element
  public static int MaxRank()
  {
    //Rank cannot exceed the number of masks array or the levels.length
    return enums.Length; //returns how many defined values there are
  }
  //We can't define a constraint, so we just create a wrapper around the Enumeration's functions
  //using the instaniated enum's value from a previous case
  //I do not use this, but made it for the user's convenience.
  public static List<Enum> ToEnumList(List<T> typedList)
  {
    List<Enum> enumList = new List<Enum>();
    foreach (T val in typedList)
    {
      // Convert.ToInt32 throws OverflowException for values outside the Int32 range. Every bit
      // operation in this class relies on T's values fitting in an int.
      enumList.Add((Enum)Enum.ToObject(typeof(T), Convert.ToInt32(val)));
    }
    return enumList;
  }

  //Gets the rank of an enum. Moves from right to left by taking the bitmask of each level from left to right
  //Once the result does not equal the input value, then we have backed out of the max bits of the last level we lost precision at
  //i.e. Lets take the example initial value of 1100 (if we had masks of 10, 10) 
  //first iteration mask = 1000
  //1000&1100 != 1100
  //2nd iteration mask = 1100
  //1100 & 1100 == 1100
  //return 2(2nd iteration)
  //otherwise if we had 0100 we would have a rank of 1
  public static int GetRank(T enumVal)
  {
    // The null element is checked first so it reports rank 0 whatever its bits are.
    if (Convert.ToInt32(enumVal) == nullValue) { return 0; } //0 is not in any of the masks, so this is 0 equivalent, "THE NULL ELEMENT" lol
    // With masks {240, 15}: 48 fits inside 240, so its rank is 1. 53 does not fit in 240 but fits
    // in 255, so its rank is 2. A value with bits outside every mask falls through to 0, the same
    // rank as the null element.
    for (int i = 1, mask = 0, val; i <= masks.Length; i++)
    {
      mask = GetMaskToLevel(i);
      val = Convert.ToInt32(enumVal);
      if ((val & mask) == val) { return i; }
    }
    return 0; //return zero on assumption that we got an invalid enum argument  
  }
  //------------------------TARGETED TO ME METHODS!---------------------------
  public static List<T> GetMembersAtLevel(int absoluteLevel)
  {
    List<T> members = new List<T>();
    if (absoluteLevel == 0) { return members; }
    int nullifier = GetMaskToLevel(absoluteLevel);
    int atomSpecifier = GetMaskAtLevel(absoluteLevel);
    foreach (T element in Enum.GetValues(typeof(T)))
    {
      int val = Convert.ToInt32(element);
      // A member belongs to a level only if it has a nonzero atom there and no bits below that
      // level. With masks {240, 15} at level 2, 53 is kept, while 48 (empty level-2 atom) and a 0
      // member are dropped. Enum.GetValues returns one entry per name, so aliased names appear
      // more than once.
      if (((atomSpecifier & val) != 0) && ((nullifier & val) == val)) { members.Add(element); }
    }
    return members;
  }
  // This function returns the parent of the Enum. By zeroing out the last value of the heirarchical enum.
  // Note that this also allows the function to return the parent of a child/parent enum that are of different types.
  //Note that in the case of the HeWrapper<T> you still have to access the typed enum, since HeWrapper<T> has no knowledge of 
  //the narrower enum to be converted
  public static T GetParent(T enumVal)
  {
    if (Convert.ToInt32(enumVal) == nullValue) { return enumVal; }
    int rank = GetRank(enumVal);
    // A rank-1 item gets a mask of 0 here, so its parent is the value 0.
    int mask = GetMaskToLevel(rank - 1); //0s become null at the last 0s based level...etc.
    return GetEnumValue(Convert.ToInt32(enumVal) & mask);
  }
   //Gets the ancestor at the level provided
  public static T GetAncestor(T enumVal, int absoluteLevel)
  {
    if (Convert.ToInt32(enumVal) == nullValue) { return enumVal; }
    // A level at or beyond the value's rank keeps all its bits, so the value itself comes back.
    // Level 0 gives the value 0.
    int mask = GetMaskToLevel(absoluteLevel);
    return GetEnumValue(Convert.ToInt32(enumVal) & mask);
  }
   //Gets the ancestor at the level relative to the current element's rank
  public static T GetAncestorRelative(T enumVal, int relativeLevel)
  {
    if (Convert.ToInt32(enumVal) == nullValue) { return enumVal; }
    int rank = GetRank(enumVal);
    // The sign of relativeLevel is dropped, so 1 and -1 both return the parent. If the distance
    // exceeds the rank, the mask becomes 0 and the result is the value 0.
    int mask = GetMaskToLevel(rank - Math.Abs(relativeLevel));
    return GetEnumValue(Convert.ToInt32(enumVal) & mask);
  }
  //returns a list of siblings. A sibling has the same parents, 
  //Init the list, calculate the Enum's parents and siblings, then check for those entries (likely to gain a performance increase checking if contained
  //or not, but not going to worry since these are calculated offline and modeled into code
  public static List<T> GetSiblings(T enumVal, Boolean inclusive)
  {
    if (Convert.ToInt32(enumVal) == nullValue) { return new List<T>(); }
    int rank = GetRank(enumVal);
    List<T> members = GetMembersAtLevel(rank);
    T parent = GetParent(enumVal);
    for (int i = 0; i < members.Count; i++)
    {
      var currentMemberValue = members[i];
      var currentMembersParent = GetParent(currentMemberValue);
      // Remove shifts later items down, so i is stepped back to re-check the slot that now holds
      // the next member.
      if (Convert.ToInt32(parent) != Convert.ToInt32(currentMembersParent)) { members.Remove(currentMemberValue); i--; continue; }
      if (!inclusive && Convert.ToInt32(currentMemberValue) == Convert.ToInt32(enumVal)) { members.Remove(currentMemberValue); i--; continue; }
    }
    return members;
  }
    
  //Gets the members of the children of the current enumVal, 
  public static List<T> GetChildren(T enumVal)
  {
    if (Convert.ToInt32(enumVal) == nullValue) { return new List<T>(); }
    int rank = GetRank(enumVal) + 1;
    // For an item at MaxRank this asks for level MaxRank + 1, where the atom mask is 0. Nothing
    // qualifies there, so the list comes back empty.
    List<T> members = GetMembersAtLevel(rank);
    for (int i = 0; i < members.Count; i++)
    {
      T currentMemberValue = members[i];
      T parent = GetParent(currentMemberValue);
       if (Convert.ToInt32(enumVal) != Convert.ToInt32(parent)) { members.Remove(currentMemberValue); i--; continue; }
    }
    return members;
  }
  //GEt's the descendants for an absolute level
   public static List<T> GetDescendants(T enumVal, int absoluteLevel)
  {
    if (Convert.ToInt32(enumVal) == nullValue) { return new List<T>(); }
    int rank = GetRank(enumVal);
    // Asking for the item's own level or one above it yields an empty list.
    if (rank >= absoluteLevel) { return new List<T>(); }
    List<T> members = GetMembersAtLevel(absoluteLevel);
    int mask = GetMaskToLevel(rank);
    int enumInt = Convert.ToInt32(enumVal); 
    for (int i = 0; i < members.Count; i++)
    {
      T currentMemberValue = members[i];
      int currentMemberInt = Convert.ToInt32(currentMemberValue);
      // Keeps members whose bits down to enumVal's level equal enumVal exactly.
      if((mask & currentMemberInt)!= enumInt) { members.Remove(currentMemberValue); i--; continue; }
    }
    return members;
  }
  // Get's the descendants with a specific atom at a specific level. This should probably be used instead of 
  //GetDescendants for ALL unordered HeirarchicalEnums, however I recommend optimizing your masks and level values
  // to perform the operations in equal bitfield sizes to minimize too many options (as long as it feels realistic)
  public static List<T> GetDescendantsWithAtom(T enumVal, Enum atom, int absoluteLevel)
  {
    var filteredBallotPool = new List<T>();
    int atomAbsoluteLevel = GetAtomAbsoluteLevel(atom);
    // An atom whose type is not among the attribute's levels gets -1, giving an empty result.
    if (atomAbsoluteLevel <= 0) { return filteredBallotPool; }
    int atomLevelMask = GetMaskAtLevel(atomAbsoluteLevel);
    int atomVal = Convert.ToInt32(atom); //Note that an Enum can be converted to Int32, but not to T. We need the value of the enum
    var members = GetDescendants(enumVal, absoluteLevel); //these are the ones we need to filter out
    foreach (var element in members)
    {
      Int32 elemVal = Convert.ToInt32(element);
      // The atom is compared unshifted against the masked bits, so its enum must use T's bit
      // positions. The level tested comes from the atom's type, not from absoluteLevel, which only
      // picks the descendants to search.
      if ((atomLevelMask & elemVal) == atomVal) { filteredBallotPool.Add(element); }
    }
    return filteredBallotPool;
  }

  // Get's the siblings with a specific atom at that atom's level. This should probably be used instead of 
  //GetSiblings for ALL unordered HeirarchicalEnums, however I recommend optimizing your masks and level values
  // to perform the operations in equal bitfield sizes to minimize too many options (as long as it feels realistic)
  public static List<T> GetSiblingsWithAtom(T enumVal, Enum atom)
  {
    var filteredBallotPool = new List<T>();
    int atomAbsoluteLevel = GetAtomAbsoluteLevel(atom);
    if (atomAbsoluteLevel <= 0) { return filteredBallotPool; }
    int atomLevelMask = GetMaskAtLevel(atomAbsoluteLevel);
    int atomVal = Convert.ToInt32(atom);
    var members = GetSiblings(enumVal, false);
    foreach (var ballot in members)
    {
      Int32 ballotVal = Convert.ToInt32(ballot);
      if ((atomLevelMask & ballotVal) == atomVal) { filteredBallotPool.Add(ballot); }
    }
    return filteredBallotPool;
  }
  //Gets the descendants at a level that is relative to the current position
  public static List<T> GetDescendantsRelative(T enumVal, int relativeLevel)
  {
    if (Convert.ToInt32(enumVal) == nullValue) { return new List<T>(); }
    int rank = GetRank(enumVal);
    // Because of Math.Abs, -2 and 2 both look two levels down.
    return GetDescendants(enumVal, rank + Math.Abs(relativeLevel));
  }
  //Gets the Relative or Ancestor of the "atom" (Enum provided)
  public static List<T> GetRelatives(T enumVal, int relativeLevel)
  {
    if (Convert.ToInt32(enumVal) == nullValue) { return new List<T>(); }
    int rank = GetRank(enumVal);
    // Unlike GetAncestorRelative, the sign counts here. Negative goes up, positive goes down, and
    // zero returns a one-item list holding the value itself.
    if (relativeLevel == 0) { List<T> members = new List<T>(); members.Add(enumVal); return members; }
    if (relativeLevel < 0) { List<T> members = new List<T>(); members.Add(GetAncestor(enumVal, rank + relativeLevel)); return members; }
    if (relativeLevel > 0) { return GetDescendants(enumVal, rank + relativeLevel); }
    return new List<T>();
  }



  //Checks if possibleChild is the child of enumVal
  public static Boolean IsChild(T enumVal, T possibleChildEnumVal)
  {
    if (Convert.ToInt32(enumVal) == nullValue) { return false; }
    if (Convert.ToInt32(possibleChildEnumVal) == nullValue) { return false; }
    int parentRank = GetRank(enumVal);
    int childRank = GetRank(possibleChildEnumVal);
    if (parentRank + 1 != childRank) { return false; }
    int mask = GetMaskToLevel(parentRank);
    // Only the parent's levels are kept from the candidate, and they must equal the parent
    // exactly. With masks {240, 15}, 53 is a child of 48 but not of 32.
    if ((mask & Convert.ToInt32(possibleChildEnumVal)) == Convert.ToInt32(enumVal)) { return true; }
    else { return false; }
  }
  //Checks if possibleChild is a child, or is itself
  public static Boolean IsChildOrSelf(T enumVal, T possibleChildEnumVal)
  {
    // Equality is tested before IsChild's null checks, so two null elements count as related here
    // even though IsChild returns false for them.
    if (Convert.ToInt32(enumVal) == Convert.ToInt32(possibleChildEnumVal)) { return true; }
    else { return IsChild(enumVal, possibleChildEnumVal); }
  }
  //Checks if possibleDescendant is the descendant of enumVal
  public static Boolean IsDescendant(T enumVal, T possibleDescendantEnumVal)
  {
    if (Convert.ToInt32(enumVal) == nullValue) { return false; }
    if (Convert.ToInt32(possibleDescendantEnumVal) == nullValue) { return false; }
    int parentRank = GetRank(enumVal);
    int childRank = GetRank(possibleDescendantEnumVal);
    if (parentRank >= childRank) { return false; }
    int mask = GetMaskToLevel(parentRank);
    if ((mask & Convert.ToInt32(possibleDescendantEnumVal)) == Convert.ToInt32(enumVal)) { return true; }
    else { return false; }
  }
  //Checks if possibleDescendant is a descendant, or is itself
  public static Boolean IsDescendantOrSelf(T enumVal, T possibleDescendantEnumVal)
  {
    if (Convert.ToInt32(enumVal) == Convert.ToInt32(possibleDescendantEnumVal)) { return true; }
    else { return IsDescendant(enumVal, possibleDescendantEnumVal); }
  }
  //Checks if possibleParent is the parent of enumVal
  public static Boolean IsParent(T enumVal, T possibleParentEnumVal)
  {
    // The final test is delegated to IsChild with the arguments swapped.
    if (Convert.ToInt32(enumVal) == nullValue) { return false; }
    if (Convert.ToInt32(possibleParentEnumVal) == nullValue) { return false; }
    if (Convert.ToInt32(enumVal) == nullValue) { return false; }
    else { return IsChild(possibleParentEnumVal, enumVal); }
  }
  //Checks if possibleParent is the parent, or is itself.
  public static Boolean IsParentOrSelf(T enumVal, T possibleParentEnumVal)
  {
    if (Convert.ToInt32(enumVal) == Convert.ToInt32(possibleParentEnumVal)) { return true; }
    else { return IsParent(enumVal, possibleParentEnumVal); }
  }
  //Checks if possibleAncestor is an ancestor of enumVal
  public static Boolean IsAncestor(T enumVal, T possibleAncestorEnumVal)
  {
    // The arguments are swapped: enumVal is tested as the descendant of possibleAncestorEnumVal.
    return IsDescendant(possibleAncestorEnumVal, enumVal);
  }
  //Checks if possibleAncestor is an ancestor, or is itself
  public static Boolean IsAncestorOrSelf(T enumVal, T possibleAncestorEnumVal)
  {
    if (Convert.ToInt32(enumVal) == Convert.ToInt32(possibleAncestorEnumVal)) { return true; }
    else { return IsAncestor(enumVal, possibleAncestorEnumVal); }
  }

  //Checks if the value of this element or any of it's parent are present in an enumVal array 
  public static bool AncestorOrSelfIsIn(T enumVal, T[] arrayToCheck)
  {
    bool retVal = false;
    // True when some entry equals enumVal or is one of its ancestors. An empty array gives false,
    // and AncestorOrSelfIsNotIn then gives true.
    foreach (var testVal in arrayToCheck) { if (IsAncestorOrSelf(enumVal, testVal)) { retVal = true; break; } }
    return retVal;
  }
  //Checks that neither the value of this element nor any of it's parents are present in an enumVal array
  public static bool AncestorOrSelfIsNotIn(T enumVal, T[] arrayToCheck)
  {
    foreach (var testVal in arrayToCheck) { if (IsAncestorOrSelf(enumVal, testVal)) { return false; } }
    return true;
  }

  // Checks if the value of an ancestor at a certain level is present inside an array (this uses a rank, but an Enum ArrayType reference could be obtained from level converter if necessary.
  public static bool AncestorIsIn(T enumVal, int absoluteLevel, T[] arrayToCheck)
  {
    var ancestor = GetAncestor(enumVal, absoluteLevel);
    bool retVal = false;
    foreach (var testVal in arrayToCheck) { if (Convert.ToInt32(ancestor) == Convert.ToInt32(testVal)) { retVal = true; break; } }
    return retVal;
  }
  //Checks if the ancestor at a certain level is not present in an array
  public static bool AncestorIsNotIn(T enumVal, int absoluteLevel, T[] arrayToCheck)
  {
    var ancestor = GetAncestor(enumVal, absoluteLevel);
    bool retVal = true;
    foreach (var testVal in arrayToCheck) { if (Convert.ToInt32(ancestor) == Convert.ToInt32(testVal)) { retVal = false; break; } }
    return retVal;
  }
  //Checks to see if the first enum provided is a sibling of the second provided type
  public static Boolean IsSibling(T enumVal1, T enumVal2)
  {
    if (Convert.ToInt32(enumVal1) == nullValue) { return false; }
    if (Convert.ToInt32(enumVal2) == nullValue) { return false; }
    int val1Rank = GetRank(enumVal1);
    int val2Rank = GetRank(enumVal2);
    if (val1Rank != val2Rank) { return false; }
    // An item is not its own sibling here; IsSiblingOrSelf adds that case.
    if (Convert.ToInt32(enumVal1) == Convert.ToInt32(enumVal2)) { return false; }
    // Rank-1 items all have parent 0, so any two distinct top-level items are siblings.
    if (Convert.ToInt32(GetParent(enumVal1)) == Convert.ToInt32(GetParent(enumVal2))) { return true; }
    else { return false; }
  }
  //Checks to see if the first enum provided is a sibling of the second provided type, or the first given type
  public static Boolean IsSiblingOrSelf(T enumVal1, T enumVal2)
  {
    if (Convert.ToInt32(enumVal1) == Convert.ToInt32(enumVal2)) { return true; }
    return IsSibling(enumVal1, enumVal2);
  }

  //------------------- LEVEL FUNCTIONS--------------------------
  //Gets the actual atomic name
  public static String GetAtomName(T enumVal, int absoluteLevel)
  {
    // An empty string stands both for a level deeper than the value and for an empty atom.
    if (GetRank(enumVal) < absoluteLevel) { return ""; }
    int atom = GetAtomAtLevel(enumVal, absoluteLevel);
    if (atom == 0) { return ""; }
    // The level enum must declare its members at the same bit positions they hold in T. With masks
    // {240, 15}, a level-1 name for 53 has to be declared as 48, not 3.
    return (Enum.ToObject(enums[absoluteLevel - 1], atom).ToString());
  }
  //Gets the level from the atom
  public static Enum GetAtomValue(T enumVal, int absoluteLevel)
  {
    int levelAtom = GetAtomAtLevel(enumVal, absoluteLevel);
    // absoluteLevel indexes enums directly, so it must be in 1..MaxRank or the lookup throws. A
    // zero atom comes back as a value of the level enum rather than being filtered as in
    // GetAtomName.
    return (Enum)Enum.ToObject(enums[absoluteLevel - 1], levelAtom);
  }
  //Checks whether an atom at a certain level is equal to the atom passed to the check function
  public static Boolean AtomIs(T enumVal, int absoluteLevel, Enum atomToCheck)
  {
    return AtomIsIn(enumVal, absoluteLevel, new Enum[] { atomToCheck });
  }
  //Checks whether an atom at a certain level is present in the array
  public static Boolean AtomIsIn(T enumVal, int absoluteLevel, Enum[] arrayToCheck)
  {
    int atom = GetAtomAtLevel(enumVal, absoluteLevel);
    // Each entry is converted to its integer and matched against the unshifted atom, so entries
    // must use T's bit positions. An empty array gives false.
    foreach (Enum test in arrayToCheck) { if (Convert.ToInt32(test) == atom) { return true; } }
    return false;
  }
  //Checks if a given atom is not equal to the atom passed to the function
  public static Boolean AtomIsNot(T enumVal, int absoluteLevel, Enum atomToCheck)
  {
    return AtomIsNotIn(enumVal, absoluteLevel, new Enum[] { atomToCheck });
  }
  //Checks if the atom at a certain level is not present in the array
  public static Boolean AtomIsNotIn(T enumVal, int absoluteLevel, Enum[] arrayToCheck)
  {
    return !(AtomIsIn(enumVal, absoluteLevel, arrayToCheck));
  }
  //Gets the display name of an enum value
  public static string GetDisplayName(T enumVal) { return DisplayWrapper<T>.GetDisplayName(enumVal); }
  //Gets the display description of an enum value
  public static string GetDisplayDesc(T enumVal) { return DisplayWrapper<T>.GetDisplayDesc(enumVal); }
  //Converts a string to the enum value
  public static T ToEnumValue(string enumStr) { return DisplayWrapper<T>.ToEnumValue(enumStr, true); }
  //Converts the enum value provided to its external enum mapping
  public Enum ConvertToExternal(T enumVal) { return ExternalEnumWrapper<T>.ConvertToExternal(enumVal); }


  /*---------------------------------- private methods ------------------------------------------*/
  // Private function to get the specific bits for a level, bitmask is static and relies on an implicit
  // contract between the construct of masks, and HeirarchicalEnums.Levels array. 
  // i.e. The var masks in this instance of the wrapper has to have all of the levels
  // ex. HeirarchicalEnums.Levels{GeogrpahicArea,Country,State,County}
  // var masks int[] {240, 15, 3, 3}; //(zeroed out at each level if wanted null)
  private static int GetAtomAtLevel(T enumVal, int level)
  {
    // The atom keeps its bit position rather than being shifted down. With masks {240, 15}, the
    // value 53 gives 48 at level 1 and 5 at level 2. A level outside 1..masks.Length lands in the
    // catch and yields 0.
    try { return (masks[level - 1] & Convert.ToInt32(enumVal)); } 
    catch { return 0; } //without a mask the value can basically be consider UNDEFINED. 
    //This may be a problem in the future with compatibility with unordered hierarchical enums

  }
  //Gets the level converted to rank (number of levels away from the root) 
  //and returns it's equivalent mask
  private static int GetMaskToLevel(int level)
  {
    // Masks are added, not ORed, so they must not overlap for the sum to equal the combined mask.
    // With masks {240, 15}, level 2 gives 255. Level 0 or below gives 0, and a level past the end
    // gives the sum of every mask.
    int mask = 0;
    int i = 0;
    while (i < level)
    {
      try { mask += masks[i]; }
      catch { return mask; }
      i++;
    }
    return mask;
  }
  //Same as above function only gets the level at a specific point
  private static int GetMaskAtLevel(int level)
  {
    // Level 0 or a level past the end lands in the catch and gives 0.
    try { return masks[level - 1]; }
    catch { return 0; }
  }
  //Private method of getting enum
  private static T GetEnumValue(int intValue)
  {
    // Enum.ToObject accepts undefined numbers, so masked results that match no declared member
    // still come back as T.
    return (T)Enum.ToObject(typeof(T), intValue);
  }
  //Gets the Rank given an object
  private static int GetAtomAbsoluteLevel(Enum atom)
  {
    for (int i = 0; i < enums.Length; i++)
    {
      // The first level whose type matches wins. The result is 1-based to line up with ranks.
      if (enums[i].IsInstanceOfType(atom)) { return i + 1; }
    }
    return -1;
  }
}
}
