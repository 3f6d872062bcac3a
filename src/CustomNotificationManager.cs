/*
 * A persistent singleton with no members of its own.
 */
using UnityEngine;

public class CustomNotificationManager : CustomUnitySingletonPersistent<CustomNotificationManager> {
}
