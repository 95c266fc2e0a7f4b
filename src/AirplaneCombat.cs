/*
 * Scene singleton with no members of its own beyond MonoSingleton's Instance.
 */
using UnityEngine;

public class AirplaneCombat : MonoSingleton<AirplaneCombat> {}
