/*
 * Declares a component type with no members beyond its singleton base class.
 */
using UnityEngine;

public class RevMobCustomManager : CustomUnitySingletonPersistent<RevMobCustomManager>
{

}
