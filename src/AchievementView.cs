/*
 * A view that keeps BaseView's show and hide behaviour unchanged.
 */
using UnityEngine;

public class AchievementView : BaseView {

}
