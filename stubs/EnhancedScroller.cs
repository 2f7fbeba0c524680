// Stand-in for EnhancedScroller (EnhancedUI): a scroller of cell views laid out along one axis.
// ReloadData asks the delegate for one cell view per data cell (cells are recycled by
// cellIdentifier); dragging moves the content; when a drag ends the cell under the middle of the
// scroller is snapped to the middle and scrollerSnapped is raised. No cell is ever hidden. With Loop
// each cell is laid out at the lap of the content's length nearest the middle of the scroller.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex, EnhancedScrollerCellView cellView);

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public string cellIdentifier;
        [NonSerialized] public int dataIndex;
    }

    public class EnhancedScroller : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum TweenType { immediate, linear }

        public bool Loop;
        public ScrollerSnappedDelegate scrollerSnapped;
        public IEnhancedScrollerDelegate Delegate { get; set; }

        private RectTransform container;
        private float scrollPosition, length;
        private readonly List<EnhancedScrollerCellView> activeCells = new List<EnhancedScrollerCellView>();
        private readonly List<EnhancedScrollerCellView> recycledCells = new List<EnhancedScrollerCellView>();
        private readonly List<float> offsets = new List<float>();
        private readonly List<float> sizes = new List<float>();

        /// <summary>The content object the cell views are laid out in.</summary>
        private RectTransform Container
        {
            get
            {
                if (container == null)
                {
                    container = (RectTransform)new GameObject("Container").transform;
                    container.SetParent(transform, false);
                }
                return container;
            }
        }

        /// <summary>Size of the visible area along the scroll axis.</summary>
        private float ScrollRectSize
        {
            get { return ((RectTransform)transform).sizeDelta.x; }
        }

        public float ScrollPosition
        {
            get { return scrollPosition; }
            set
            {
                scrollPosition = value;
                Container.anchoredPosition = new Vector2(-value, 0);
                for (int i = 0; i < activeCells.Count; i++)
                    ((RectTransform)activeCells[i].transform).anchoredPosition = new Vector2(offsets[i] + Laps(value + ScrollRectSize / 2 - offsets[i] - sizes[i] / 2), 0);
            }
        }

        /// <summary>With Loop, the multiple of the content's length nearest distance; else 0.</summary>
        private float Laps(float distance)
        {
            return Loop ? length * Mathf.Floor(distance / length + 0.5f) : 0;
        }

        public void ReloadData()
        {
            foreach (EnhancedScrollerCellView cell in activeCells)
            {
                cell.gameObject.SetActive(false);
                recycledCells.Add(cell);
            }
            activeCells.Clear(); offsets.Clear(); sizes.Clear();
            int count = Delegate == null ? 0 : Delegate.GetNumberOfCells(this);
            float offset = 0;
            for (int i = 0; i < count; i++)
            {
                float size = Delegate.GetCellViewSize(this, i);
                offsets.Add(offset); sizes.Add(size);
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, i, i);
                cell.dataIndex = i;
                RectTransform rt = (RectTransform)cell.transform;
                rt.SetParent(Container, false);
                rt.SetAsLastSibling();
                rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size);
                activeCells.Add(cell);
                offset += size;
            }
            length = offset;
            ScrollPosition = scrollPosition;
        }

        /// <summary>A recycled cell view with the prefab's cellIdentifier, else a new instance of the prefab.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView cell = recycledCells.Find(c => c != null && c.cellIdentifier == cellPrefab.cellIdentifier);
            if (cell != null) recycledCells.Remove(cell);
            else cell = Instantiate(cellPrefab, Container, false);
            cell.gameObject.SetActive(true);
            return cell;
        }

        public EnhancedScrollerCellView GetCellViewAtIndex(int dataIndex)
        {
            return activeCells.Find(c => c.dataIndex == dataIndex);
        }

        public void RefreshActiveCellViews() { }

        public void RefreshListActiveCellView()
        {
            RefreshActiveCellViews();
        }

        /// <summary>
        /// Scrolls so that the point cellOffset (0..1) along the cell sits at scrollerOffset (0..1) of the
        /// visible area; jumpComplete is called once there. With Loop the data index is taken modulo the
        /// cell count and the lap nearest the current position is used.
        /// </summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null)
        {
            if (offsets.Count == 0) { if (jumpComplete != null) jumpComplete(); return; }
            int i = Loop ? (dataIndex % offsets.Count + offsets.Count) % offsets.Count : Mathf.Clamp(dataIndex, 0, offsets.Count - 1);
            float target = offsets[i] + cellOffset * sizes[i] - scrollerOffset * ScrollRectSize;
            target += Laps(ScrollPosition - target);
            if (tweenType == TweenType.immediate || tweenTime <= 0)
            {
                ScrollPosition = target;
                if (jumpComplete != null) jumpComplete();
                return;
            }
            DOTween.Make(this, tweenTime, () =>
            {
                float start = ScrollPosition;
                return t => ScrollPosition = start + (target - start) * t;
            }).OnComplete(() =>
            {
                if (jumpComplete != null) jumpComplete();
            });
        }

        public void OnBeginDrag(PointerEventData eventData) { }

        public void OnDrag(PointerEventData eventData)
        {
            ScrollPosition -= eventData.delta.x;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (activeCells.Count == 0) return;
            float middle = ScrollPosition + ScrollRectSize / 2, lap = Laps(middle - length / 2);
            int i = 0;
            while (i < offsets.Count - 1 && middle - lap >= offsets[i] + sizes[i]) i++;
            ScrollPosition = lap + offsets[i] + sizes[i] / 2 - ScrollRectSize / 2;
            if (scrollerSnapped != null) scrollerSnapped(this, i, activeCells[i].dataIndex, activeCells[i]);
        }
    }
}
