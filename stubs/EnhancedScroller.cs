// Stand-in for EnhancedScroller (EnhancedUI): a scroller of cell views laid out along one axis.
// ReloadData asks the delegate for one cell view per data cell (cells are recycled by
// cellIdentifier); dragging moves the content; when a drag ends the cell under the middle of the
// scroller is snapped to the middle and scrollerSnapped is raised. No cell is ever hidden.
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
        [NonSerialized] public int cellIndex;
        [NonSerialized] public int dataIndex;

        public virtual void RefreshCellView() { }
    }

    public class EnhancedScroller : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum TweenType { immediate, linear }
        public enum ScrollDirectionEnum { Vertical, Horizontal }

        public ScrollDirectionEnum scrollDirection = ScrollDirectionEnum.Horizontal;
        public float spacing;
        public ScrollerSnappedDelegate scrollerSnapped;
        public IEnhancedScrollerDelegate Delegate { get; set; }

        private RectTransform container;
        private float scrollPosition;
        private readonly List<EnhancedScrollerCellView> activeCells = new List<EnhancedScrollerCellView>();
        private readonly List<EnhancedScrollerCellView> recycledCells = new List<EnhancedScrollerCellView>();
        private readonly List<float> offsets = new List<float>();
        private readonly List<float> sizes = new List<float>();

        /// <summary>The content object the cell views are laid out in.</summary>
        public RectTransform Container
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

        private bool Horizontal { get { return scrollDirection == ScrollDirectionEnum.Horizontal; } }

        /// <summary>Size of the visible area along the scroll axis.</summary>
        private float ScrollRectSize
        {
            get { Vector2 s = ((RectTransform)transform).sizeDelta; return Horizontal ? s.x : s.y; }
        }

        public float ScrollPosition
        {
            get { return scrollPosition; }
            set
            {
                scrollPosition = value;
                Container.anchoredPosition = Horizontal ? new Vector2(-value, 0) : new Vector2(0, value);
            }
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
                cell.cellIndex = i;
                RectTransform rt = (RectTransform)cell.transform;
                rt.SetParent(Container, false);
                rt.SetAsLastSibling();
                rt.anchoredPosition = Horizontal ? new Vector2(offset, 0) : new Vector2(0, -offset);
                rt.SetSizeWithCurrentAnchors(Horizontal ? RectTransform.Axis.Horizontal : RectTransform.Axis.Vertical, size);
                activeCells.Add(cell);
                offset += size + spacing;
            }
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

        public void RefreshActiveCellViews()
        {
            foreach (EnhancedScrollerCellView cell in activeCells.ToArray()) cell.RefreshCellView();
        }

        public void RefreshListActiveCellView()
        {
            RefreshActiveCellViews();
        }

        /// <summary>
        /// Scrolls so that the point cellOffset (0..1, spacing included when useSpacing) along the cell
        /// sits at scrollerOffset (0..1) of the visible area; jumpComplete is called once there.
        /// </summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0, float cellOffset = 0, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null)
        {
            if (offsets.Count == 0) { if (jumpComplete != null) jumpComplete(); return; }
            int i = Mathf.Clamp(dataIndex, 0, offsets.Count - 1);
            float target = offsets[i] + cellOffset * (sizes[i] + (useSpacing ? spacing : 0)) - scrollerOffset * ScrollRectSize;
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
            ScrollPosition += Horizontal ? -eventData.delta.x : eventData.delta.y;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (activeCells.Count == 0) return;
            float middle = ScrollPosition + ScrollRectSize / 2;
            int i = 0;
            while (i < offsets.Count - 1 && middle >= offsets[i] + sizes[i] + spacing / 2) i++;
            ScrollPosition = offsets[i] + sizes[i] / 2 - ScrollRectSize / 2;
            if (scrollerSnapped != null) scrollerSnapped(this, i, activeCells[i].dataIndex, activeCells[i]);
        }
    }
}
