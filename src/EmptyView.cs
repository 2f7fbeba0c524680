/*
 * A view type that adds no members to BaseView.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EmptyView : BaseView
{
}
