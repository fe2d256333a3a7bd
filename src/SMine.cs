/*
 * Building subtype that adds nothing to SBuilding.
 */
using UnityEngine;

public class SMine : SBuilding {
}
