/*
 * Scene singleton with no members beyond MonoSingleton's Instance.
 */
using UnityEngine;

public class ArrowPointerController : MonoSingleton<ArrowPointerController> {}
