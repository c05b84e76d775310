/*
 * Empty MonoBehaviour base class; TransitionAlpha derives from it and gains nothing extra.
 */
using UnityEngine;
public class BaseTween: MonoBehaviour
{
}
