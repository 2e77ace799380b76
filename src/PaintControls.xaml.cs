/*
 * Turns the InkCanvas IC into a drawing surface: its dependency properties choose the tool
 * (shapes, freehand, two erasers), pen color, width, opacity, dash style and gesture behaviour.
 * Each property-changed callback passes the value through its CLR setter, which calls
 * ChangeEditMode, ChangeInk or the pen and eraser helpers to reconfigure IC. Solid freehand
 * without gestures is left to IC's own ink mode. In the other drawing modes the mouse handlers
 * draw: a press adds an MShape built by ShapeFactory to IC.Strokes, moves add points, and release
 * or leaving calls UpdateStroke to replace it with its finished solid or dashed form. With
 * IsGesture on, finished strokes are queued, capped at MaxGestureNumber and removed after
 * GestureDelayTime, while currentAttributes is the object IC uses as its default drawing
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Media;
using LanleVel.Controls.WPF.Models;

namespace LanleVel.Controls.WPF
{
    public partial class PaintControls
    {


        #region PenOpacityProperty

        /// <summary>
        /// Default 1.0 is fully opaque, and both bounds are accepted. ChangeEditMode and ChangeInk
        /// turn the value into the alpha of the freehand ink color.
        /// </summary>
        public static readonly DependencyProperty PenOpacityProperty = DependencyProperty.Register(
            "PenOpacity", typeof(double), typeof(PaintControls),
            new FrameworkPropertyMetadata(1.0, PenOpacityPropertyChangedCallback));

        public double PenOpacity
        {
            get { return (double)GetValue(PenOpacityProperty); }
            set
            {
                if (value >= 0 && value <= 1)
                {
                    SetValue(PenOpacityProperty, value);
                    // ChangeInk reads PenOpacity back from the property, so it has to run after
                    // SetValue.
                    ChangeInk();
                }
                else
                {
                    throw new ArgumentException("参数值不匹配,应为0-1");
                }
            }
        }

        /// <summary>
        /// Bindings, styles and XAML set the value with SetValue and skip the CLR wrapper, so the
        /// callback feeds it back through the wrapper to run its side effects. Writing the same
        /// value again raises no further change, so this does not loop. The other callbacks below
        /// follow the same pattern.
        /// </summary>
        private static void PenOpacityPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var paintControls = d as PaintControls;
            paintControls.PenOpacity = Convert.ToDouble(e.NewValue);

        }
        #endregion

        #region  MaxGestureNumberProperty

        /// <summary>
        /// Default 1 keeps only the newest gesture. LimitGestureNumber reads the value each time a
        /// gesture is queued, so a new cap takes effect with the next gesture.
        /// </summary>
        public static readonly DependencyProperty MaxGestureNumberProperty = DependencyProperty.Register(
            "MaxGestureNumber", typeof(int), typeof(PaintControls),
            new FrameworkPropertyMetadata(1, MaxGestureNumberPropertyChangedCallback));

        /// <summary>
        /// 手势箭头存留最大数量
        /// </summary>
        public int MaxGestureNumber
        {
            get { return (int)GetValue(MaxGestureNumberProperty); }
            set { SetValue(MaxGestureNumberProperty, value); }
        }

        private static void MaxGestureNumberPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var paintControls = d as PaintControls;
            paintControls.MaxGestureNumber = Convert.ToInt32(e.NewValue);
        }

        #endregion

        #region GestureDelayTimeProperty

        /// <summary>
        /// Default is three seconds. DelayGesture reads the value when a gesture is finished, so a
        /// change does not affect gestures already waiting to be removed.
        /// </summary>
        public static readonly DependencyProperty GestureDelayTimeProperty = DependencyProperty.Register(
            "GestureDelayTime", typeof(TimeSpan), typeof(PaintControls),
            new FrameworkPropertyMetadata(new TimeSpan(0,0,3), GestureDelayTimePropertyChangedCallback));

        /// <summary>
        /// 自动清除手势延时时间
        /// </summary>
        public TimeSpan GestureDelayTime
        {
            get { return (TimeSpan)GetValue(GestureDelayTimeProperty); }
            set { SetValue(GestureDelayTimeProperty, value); }
        }

        private static void GestureDelayTimePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var paintControls = d as PaintControls;
            paintControls.GestureDelayTime = (TimeSpan)e.NewValue;
        }

        #endregion


        #region LineTypeProperty

        /// <summary>
        /// Solid strokes are finished by UpdateInkStroke and dashed ones are split by
        /// UpdateDashedStroke. Dashed also keeps freehand out of IC's own ink mode, so the handlers
        /// can build the dashes.
        /// </summary>
        public static readonly DependencyProperty LineTypeProperty = DependencyProperty.Register(
            "LineType", typeof(LineType), typeof(PaintControls),
            new FrameworkPropertyMetadata(LineType.Solid, LineTypePropertyChangedCallback));

        /// <summary>
        /// 线条类型 虚线 实线
        /// </summary>
        public LineType LineType
        {
            get { return (LineType)GetValue(LineTypeProperty); }
            // ChangeInk reads LineType, so it follows SetValue.
            set { SetValue(LineTypeProperty, value);
                ChangeInk();
 }
        }

        private static void LineTypePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var paintControls = d as PaintControls;
            paintControls.LineType = (LineType)e.NewValue;
        }

        #endregion

        #region ShapeTypeProperty

        /// <summary>
        /// The default StraightLine is a shape mode, so after loading, IC has no editing mode of
        /// its own and shows the cross cursor.
        /// </summary>
        public static readonly DependencyProperty ShapeTypeProperty = DependencyProperty.Register(
            "ShapeType", typeof(ShapeType), typeof(PaintControls),
            new FrameworkPropertyMetadata(ShapeType.StraightLine, ShapeTypePropertyChangedCallback));

        /// <summary>
        /// 绘制类型 形状 画笔 橡皮
        /// </summary>
        public ShapeType ShapeType
        {
            get { return (ShapeType)GetValue(ShapeTypeProperty); }
            set
            {
                // ChangeEditMode takes the new value as a parameter, so it can run before the
                // value is stored.
                ChangeEditMode(value);
                SetValue(ShapeTypeProperty, value);
            }
        }

        private static void ShapeTypePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var paintControls = d as PaintControls;
            paintControls.ShapeType = (ShapeType)e.NewValue;
        }

        #endregion

        #region ColorProperty

        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color", typeof(Color), typeof(PaintControls),
            new FrameworkPropertyMetadata(Colors.Black, ColorPropertyChangedCallback));

        /// <summary>
        /// 线条颜色
        /// </summary>
        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            // ChangePenColor writes the plain color into currentAttributes. ChangeInk runs after
            // SetValue and replaces it with the opacity-alpha version when freehand ink is active.
            set { ChangePenColor(value);
                SetValue(ColorProperty, value);
                ChangeInk();
            }
        }


        private static void ColorPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var paintControls = d as PaintControls;
            paintControls.Color = (Color)e.NewValue;
        }

        #endregion

        #region UnitSizeProperty

        /// <summary>
        /// StartDrawing copies this into each new shape's Size. A value of zero or less is stored
        /// but never written into currentAttributes or IC's defaults.
        /// </summary>
        public static readonly DependencyProperty UnitSizeProperty = DependencyProperty.Register(
            "UnitSize", typeof(double), typeof(PaintControls),
            new FrameworkPropertyMetadata(1.0, UnitSizePropertyChangedCallback));

        /// <summary>
        /// 线条粗细
        /// </summary>
        public double UnitSize
        {
            get { return (double)GetValue(UnitSizeProperty); }
            set {  ChangePenSize(value);
                SetValue(UnitSizeProperty, value);
                ChangeInk();
            }
        }

        private static void UnitSizePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var paintControls = d as PaintControls;
            paintControls.UnitSize = (double)e.NewValue;
        }

        #endregion

        #region IsGestureProperty

        /// <summary>
        /// When true, freehand goes through the handlers instead of IC's ink mode, so that
        /// UpdateStroke can hand each finished stroke to DelayGesture for timed removal.
        /// </summary>
        public static readonly DependencyProperty IsGestureProperty = DependencyProperty.Register(
            "IsGesture", typeof(bool), typeof(PaintControls),
            new FrameworkPropertyMetadata(false, IsGesturePropertyChangedCallback));

        /// <summary>
        /// 是否开启手势
        /// </summary>
        public bool IsGesture
        {
            get { return (bool)GetValue(IsGestureProperty); }
            set {
                SetValue(IsGestureProperty, value);
                ChangeInk();
            }
        }

        private static void IsGesturePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var paintControls = d as PaintControls;
            paintControls.IsGesture = (bool)e.NewValue;
        }
         
        #endregion

        #region InkMarksProperty

        /// <summary>
        /// The stored default null is never returned: the getter reads IC.Strokes, and only set or
        /// bound values reach the canvas, through the callback and the setter.
        /// </summary>
        public static readonly DependencyProperty InkMarksProperty = DependencyProperty.Register(
            "InkMarks", typeof(StrokeCollection), typeof(PaintControls), 
                  new FrameworkPropertyMetadata(null, InkMarksPropertyChangedCallback));

        /// <summary>
        /// 所有绘制标记的集合
        /// </summary>
        public StrokeCollection InkMarks
        {
            get
            {
                // Returns the live canvas collection, so callers see strokes added by drawing or
                // removed by erasing without any property change.
                return IC.Strokes;
            }
            set
            {
                // The setter refills the existing canvas collection instead of replacing it, so
                // InkMarks keeps returning the same instance. That instance given back stays as
                // it is, and null leaves the canvas empty.
                if (value == IC.Strokes) return;
                IC.Strokes.Clear();
                foreach (var stroke in value ?? new StrokeCollection())
                {
                    IC.Strokes.Add(stroke);
                }
            }
        }

        private static void InkMarksPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var paintControls = d as PaintControls;
            paintControls.InkMarks = (StrokeCollection)e.NewValue;
        }

        #endregion

        #region EraserSizeProperty

        /// <summary>
        /// No default is given, so the value starts at 0.0. ChangeEraserSize ignores that value,
        /// and the 10 by 10 shape in currentEraserShape stays in use.
        /// </summary>
        public static readonly DependencyProperty EraserSizeProperty = DependencyProperty.Register(
            "EraserSize", typeof(double), typeof(PaintControls), 
                   new FrameworkPropertyMetadata( EraserSizePropertyChangedCallback));

        /// <summary>
        /// Default is the pen cursor. The callback applies it to this control's own Cursor, not to
        /// IC's, and the CLR setter only stores it.
        /// </summary>
        public static readonly DependencyProperty CustomCursorProperty = DependencyProperty.Register(
            "CustomCursor", typeof(Cursor), typeof(PaintControls),
                   new FrameworkPropertyMetadata(Cursors.Pen, CustomCursorPropertyChangedCallback));

        /// <summary>
        /// 橡皮尺寸
        /// </summary>
        public double EraserSize
        {
            get { return (double)GetValue(EraserSizeProperty); }
            // ChangeEraserSize works from its parameter, so it can run before SetValue.
            set { ChangeEraserSize(value);
                SetValue(EraserSizeProperty, value);
            }
        }
        /// <summary>
        /// 画笔或者橡皮的光标
        /// </summary>
        public Cursor CustomCursor
        {
            get { return (Cursor)GetValue(CustomCursorProperty); }
            set { SetValue(CustomCursorProperty, value); }
        }

        private static void CustomCursorPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var paintControls = d as PaintControls;
            paintControls.Cursor = (Cursor)e.NewValue;
        }

        private static void EraserSizePropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var paintControls = d as PaintControls;
            paintControls.EraserSize = (double)e.NewValue;
        }

        #endregion
         

        #region 私有变量

        /// <summary>
        /// 当前画笔属性
        /// </summary>
        DrawingAttributes currentAttributes = new DrawingAttributes();
        /// <summary>
        /// 当前橡皮形状
        /// </summary>
        RectangleStylusShape currentEraserShape = new RectangleStylusShape(10, 10);
        /// <summary>
        /// 手势箭头存储
        /// </summary>
        Queue<StrokeCollection> gestureStroke = new Queue<StrokeCollection>();

        /// <summary>
        /// Point list handed to ShapeFactory for the shape being started; StartDrawing replaces it
        /// on every press.
        /// </summary>
        StylusPointCollection collection;
        /// <summary>
        /// Shape being drawn, or null when none is in progress. ICMouseMove adds points only while
        /// it is set, and UpdateStroke clears it as it finishes the stroke.
        /// </summary>
        MShape currentShape;
        /// <summary>
        /// 是否处于绘制状态
        /// </summary>
        private bool isDrawMode;
        #endregion
        /// <summary>
        /// 是否刚进入画布范围
        /// </summary>
        private bool isOuterDrawMode;
        public PaintControls()
        {
            InitializeComponent();
        }

        private void PaintLoaded(object sender, RoutedEventArgs e)
        {
            // Applies the current ShapeType's mode, which also attaches the handlers; until then
            // the canvas keeps its own default mode, Ink.
            ChangeEditMode(ShapeType);
            // IC then shares currentAttributes, so ChangePenColor and ChangePenSize reach the
            // canvas without reassigning it.
            IC.DefaultDrawingAttributes = currentAttributes;
            // An eraser size set before loading is already held in currentEraserShape and is
            // applied here.
            IC.EraserShape = currentEraserShape;
        }

        private void ICMouseLeave(object sender, MouseEventArgs e)
        {
            if (isDrawMode)
            {
                // Freehand ends its stroke at the edge. UpdateStroke acts only while isDrawMode
                // is true, so it runs before the suspension.
                if (ShapeType == ShapeType.InstantInk)
                {
                    UpdateStroke();
                }
                // Drawing is suspended rather than ended. For shapes other than freehand
                // currentShape stays set, and isOuterDrawMode tells ICMouseEnter to resume it.
                isDrawMode = false;
                isOuterDrawMode = true;
            }
        }

        private void ICMouseEnter(object sender, MouseEventArgs e)
        {
            // On resuming, a button released outside finishes the shape now. If it is still held,
            // later moves keep adding points to the kept shape.
            if (isOuterDrawMode)
            {
                isDrawMode = true;
                isOuterDrawMode = false;
                if (e.LeftButton != MouseButtonState.Pressed)
                {
                    UpdateStroke();
                }
            }

            // The freehand stroke was finished at the edge, so with the button still held a new
            // stroke starts at the entry point. isDrawMode is still true here in that case,
            // because UpdateStroke clears it when the button was released.
            if (ShapeType == ShapeType.InstantInk && isDrawMode)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    isDrawMode = true;
                    var position = e.GetPosition(IC);
                    StartDrawing(position);
                }
            }
        }

        private void ICMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (isDrawMode)
            {
                UpdateStroke();
            }
        }

        private void ICMouseMove(object sender, MouseEventArgs e)
        {
            // Points are recorded only inside the canvas while drawing and with the button held.
            // Moves outside or without a press add nothing.
            if (currentShape != null && isDrawMode)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    var position = e.GetPosition(IC);
                    currentShape.StylusPoints.Add(new StylusPoint(position.X, position.Y));
                }
            }
        }

        private void ICMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isDrawMode = true;
            // Position is taken in IC's coordinates, the same space the stroke points use.
            var position = e.GetPosition(IC);
            StartDrawing(position);
        }

        /// <summary>
        /// Builds the shape from a single starting point through ShapeFactory and copies the
        /// current size, color, line type and opacity into it. The returned point is the one passed
        /// in.
        /// </summary>
        private Point StartDrawing(Point position)
        {
            collection = new StylusPointCollection();
            collection.Add(new StylusPoint(position.X, position.Y));
            currentShape = ShapeFactory.BuildShapeInstance(ShapeType, collection);
            // 设置 线的属性
            currentShape.Size = UnitSize;
            currentShape.Color = Color;
            currentShape.LineType = LineType;
            currentShape.Opacity = PenOpacity;
            // Added at once so the shape is visible and grows as points arrive. UpdateStroke
            // relies on it being the last stroke in IC.Strokes.
            IC.Strokes.Add(currentShape); 
            return position;
        }

        /// <summary>
        /// 添加手绘事件
        /// </summary>
        private void AddPaintHandle()
        {
            // Detaching first keeps each handler attached only once, because removing a handler
            // that is not attached does nothing.
            RemovePaintHandle();
            IC.MouseLeftButtonDown += ICMouseLeftButtonDown;
            IC.MouseMove += ICMouseMove;
            IC.MouseLeftButtonUp += ICMouseLeftButtonUp;
            IC.MouseLeave += ICMouseLeave;
            IC.MouseEnter += ICMouseEnter;
        }

        /// <summary>
        /// 移除手绘事件
        /// </summary>
        private void RemovePaintHandle()
        {
            IC.MouseLeftButtonDown -= ICMouseLeftButtonDown;
            IC.MouseMove -= ICMouseMove;
            IC.MouseLeftButtonUp -= ICMouseLeftButtonUp;
            IC.MouseLeave -= ICMouseLeave;
            IC.MouseEnter -= ICMouseEnter;
        } 

        /// <summary>
        /// 改变画笔模式
        /// </summary>
        /// <param name="type"></param>
        private void ChangeEditMode(ShapeType type)
        {
            bool point = type == ShapeType.EraserByPoint;
            bool shape = type == ShapeType.EraserByShape;
            switch (type)
            {
                case ShapeType.EraserByPoint:
                    IC.EditingMode = InkCanvasEditingMode.EraseByPoint;
                    IC.UseCustomCursor = false;
                    break;
                case ShapeType.EraserByShape:
                    IC.EditingMode = InkCanvasEditingMode.EraseByStroke;
                    IC.UseCustomCursor = false; 
                    break;
                case ShapeType.InstantInk:
                    // IC draws freehand itself only for solid lines without gestures. Dashed or
                    // gesture strokes need the handlers, so IC's own ink is switched off.
                    if (!IsGesture && LineType != LineType.Dashed)
                    {
                        IC.EditingMode = InkCanvasEditingMode.Ink;
                        IC.DefaultDrawingAttributes = currentAttributes;
                        // The color's alpha is replaced by the opacity: 0.5 gives (byte)127.5,
                        // which is 127. Any alpha in Color itself is dropped.
                        IC.DefaultDrawingAttributes.Color = System.Windows.Media.Color.FromArgb((byte)(255 * PenOpacity), Color.R, Color.G, Color.B);
                    }
                    else
                    {
                        IC.EditingMode = InkCanvasEditingMode.None;
                    }
                    IC.UseCustomCursor = true;
                    IC.Cursor = Cursors.Pen;
                    break;
                default:
                    IC.EditingMode = InkCanvasEditingMode.None;
                    IC.UseCustomCursor = true;
                    IC.Cursor = Cursors.Cross;
                    break;
            }
           
            // Erasers work through IC alone, so the handlers are detached; every drawing mode
            // attaches them again.
            if (point||shape)
            {
                RemovePaintHandle();
            }
            else
            {
                AddPaintHandle();
            }
        }

        private void ChangeEraserSize(double value)
        {
            // Zero or negative sizes, including the default 0.0, leave the current eraser shape
            // unchanged.
            if (value <= 0) return;
            // Kept in currentEraserShape too, so that Loaded puts back this size.
            IC.EraserShape = currentEraserShape = new RectangleStylusShape(value, value);
            // Only point erasing uses the shape now. Any other mode stays, and the shape applies
            // once point erasing is chosen.
            if (ShapeType != ShapeType.EraserByPoint) return;
            // Switching away and back makes IC take up the new eraser shape in the mode that is
            // already active.
            IC.EditingMode = InkCanvasEditingMode.Ink;
            IC.EditingMode = InkCanvasEditingMode.EraseByPoint;
            IC.UseCustomCursor = false;
        }

        /// <summary>
        /// 改变笔的颜色
        /// </summary>
        /// <param name="color"></param>
        private void ChangePenColor(Color color)
        {
            // Stores the plain color. The opacity alpha is applied only by ChangeEditMode and
            // ChangeInk.
            currentAttributes.Color = color;
        }
        /// <summary>
        /// 改变笔的粗细
        /// </summary>
        /// <param name="size"></param>
        private void ChangePenSize(double size)
        {
            // A non-positive width is not applied, as in ChangeInk.
            if (size > 0)
            {
                currentAttributes.Width = size;
                currentAttributes.Height = size;
            }
        }
        /// <summary>
        /// 改变绘制控件的功能
        /// </summary>
        private void ChangeInk()
        {
            // An eraser keeps the mode and cursor that ChangeEditMode gave it.
            if (ShapeType == ShapeType.EraserByPoint || ShapeType == ShapeType.EraserByShape) return;
            // IC's own ink is used only for solid freehand without gestures. Shapes, dashed lines
            // and gestures are drawn by the mouse handlers.
            if (IsGesture || LineType == LineType.Dashed || ShapeType.InstantInk != ShapeType)
            {
                IC.EditingMode = InkCanvasEditingMode.None;
            }
            else
            {
                IC.EditingMode = InkCanvasEditingMode.Ink;
                IC.DefaultDrawingAttributes = currentAttributes;
                // Alpha comes from PenOpacity, as in ChangeEditMode.
                IC.DefaultDrawingAttributes.Color = System.Windows.Media.Color.FromArgb((byte)(255 * PenOpacity), Color.R, Color.G, Color.B);
                if (UnitSize > 0)
                {
                    IC.DefaultDrawingAttributes.Width = UnitSize;
                    IC.DefaultDrawingAttributes.Height = UnitSize;
                }
            }
            // Freehand shows the pen cursor; every shape mode shows the cross.
            if (ShapeType.InstantInk == ShapeType)
            {
                IC.UseCustomCursor = true;
                IC.Cursor = Cursors.Pen;
            }
            else
            {
                IC.UseCustomCursor = true;
                IC.Cursor = Cursors.Cross;
            }
        }

        /// <summary>
        /// 更新Stroke
        /// </summary>
        private void UpdateStroke()
        {
            if (isDrawMode)
            {
                // Only a stroke still being drawn is finished, so a freehand stroke already ended
                // at the edge is not finished again when the pointer comes back.
                var isDrawing = currentShape != null;
                currentShape = null;
                if (isDrawing && IC.Strokes.Count > 0)
                {
                    // StartDrawing appended the shape being drawn, so the last stroke is the one
                    // to finish.
                    var last = IC.Strokes.Last();
                    IC.Strokes.Remove(last);
                    var target = new StrokeCollection();
                    // A shape with one point, such as a press without movement, is put back
                    // unchanged, and so is a stroke that is not an MShape.
                    if (last is MShape && last.StylusPoints.Count > 1)
                    {
                        if (LineType == LineType.Solid)
                            last = (last as MShape).UpdateInkStroke();
                        else
                        {
                            // For dashed lines the shape is replaced by the pieces
                            // UpdateDashedStroke returns.
                            target = (last as MShape).UpdateDashedStroke();
                        }
                    }
                    // Solid results and unchanged strokes are re-added here as a single entry. An
                    // empty dashed result also keeps the original stroke.
                    if (target.Count == 0)
                    {
                        target.Add(last);
                    }
                    foreach (var item in target)
                    {
                        IC.Strokes.Add(item);
                    }
                    // The gesture queue and the removal timer are applied only when IsGesture is
                    // true at the moment the stroke is finished. A gesture is all that it put on
                    // the canvas.
                    DelayGesture(IsGesture, target);
                }
                // Cleared even when nothing was finished, which ends the drawing state.
                isDrawMode = false;
            }
        }
        /// <summary>
        /// 延时手势清除
        /// </summary>
        /// <param name="isGesture"></param>
        /// <param name="stroke"></param>
        private void DelayGesture(bool isGesture, StrokeCollection stroke)
        {
            if (isGesture)
            {
                // Read here on the UI thread, because the worker thread cannot access this
                // control's dependency properties.
                var delayTime = GestureDelayTime;
                using (BackgroundWorker work = new BackgroundWorker())
                {
                    gestureStroke.Enqueue(stroke);
                    // The cap applies as soon as the gesture is queued, so an older gesture can go
                    // before its own timer fires.
                    LimitGestureNumber();
                    // The sleep runs on a worker thread, so the UI stays responsive.
                    // RunWorkerCompleted is raised back on the thread that started the worker,
                    // where IC can be changed.
                    work.DoWork += (s, e) => Thread.Sleep(delayTime);
                    work.RunWorkerCompleted += (s, e) => RemoveStroke(stroke);
                    work.RunWorkerAsync();
                }
            }
        }
        /// <summary>
        /// 是否超过最大的手势个数
        /// </summary>
        private void LimitGestureNumber()
        {
            int max = MaxGestureNumber;
            // Entries stay in the queue after their timer removes them, so count includes those.
            // Removing them again is skipped in RemoveStroke.
            int count = gestureStroke.Count;
            if (count > max)
            {
                // With max 1 and count 3, i runs over 1 and 2, so the two oldest entries are
                // dequeued and removed and the newest stays. With max 0, even the gesture just
                // queued is removed.
                for (int i = max; i < count; i++)
                {
                    var remove = gestureStroke.Dequeue();
                    RemoveStroke(remove);
                }
            }
        }
        /// <summary>
        /// 移除Stroke
        /// </summary>
        /// <param name="stroke"></param>
        private void RemoveStroke(StrokeCollection stroke)
        {
            // By the time the timer fires, a piece may already be gone through the cap, an
            // eraser or a reset of InkMarks. Removing it again is skipped.
            foreach (var item in stroke)
            {
                if (IC.Strokes.Contains(item))
                {
                    IC.Strokes.Remove(item);
                }
            }
        }

        private void IC_PreviewMouseMove(object sender, MouseEventArgs e)
        {
        }
  
    }
}
