/*
 * A persistent singleton that declares no members of its own.
 */
using UnityEngine;

public class RevMobCustomManager : CustomUnitySingletonPersistent<RevMobCustomManager>{
}
