/*
 * A camera control that shows live video, snapshots the bordered area into an in-memory JPEG
 * photo, and goes back to live video when recapture is requested. The Photo property is the single
 * source for the shown image and for which of the capture and recapture buttons is visible.
 * VideoCaptureElementHeight derives the widths of the video element and border, and caches them in
 * fields so that OnApplyTemplate can apply them if the template parts appear later. Template parts
 * are looked up by name with `as` casts, so a missing part leaves its field null.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WPFMediaKit.DirectShow.Controls;

namespace SolnoVo.Infrastructure.Controls
{
    /// <summary>
    /// 摄像头控件
    /// </summary>
    [TemplatePart(Name = PART_RecaptureButton, Type = typeof(Button))]
    [TemplatePart(Name = PART_Image, Type = typeof(Image))]
    [TemplatePart(Name = PART_VideoCaptureElement, Type = typeof(VideoCaptureElement))]
    [TemplatePart(Name = PART_CaptureButton, Type = typeof(Button))]
    [TemplatePart(Name = PART_CameraBorder, Type = typeof(Border))]
    public class LantatoCapture : Control
    {
        private const string PART_VideoCaptureElement = "PART_VideoCaptureElement";
        private const string PART_Image = "PART_Image";
        private const string PART_CaptureButton = "PART_CaptureButton";
        private const string PART_RecaptureButton = "PART_RecaptureButton";
        private const string PART_CameraBorder = "PART_CameraBorder";

        private VideoCaptureElement _videoCaptureElement;
        private Image _image;
        private Button _captureButton;
        private Button _recaptureButton;
        private Border _border;

        /// <summary>
        /// Sizes computed from VideoCaptureElementHeight. The property's default is 0.0 and its
        /// callback runs only when the value changes, so these fields stay 0 until a different
        /// height is set.
        /// </summary>
        private double _borderHeight;
        private double _borderWidth;
        private double _videoCaptureElementWidth;

        /// <summary>
        /// CaptureButtonTextProperty
        /// </summary>
        public static readonly DependencyProperty CaptureButtonTextProperty =
            DependencyProperty.Register("CaptureButtonText", typeof(string), typeof(LantatoCapture), new PropertyMetadata(null));

        /// <summary>
        /// RecaptureButtonTextProperty
        /// </summary>
        public static readonly DependencyProperty RecaptureButtonTextProperty =
            DependencyProperty.Register("RecaptureButtonText", typeof(string), typeof(LantatoCapture), new PropertyMetadata(null));

        /// <summary>
        /// VideoCaptureSourceProperty
        /// </summary>
        public static readonly DependencyProperty VideoCaptureSourceProperty =
            DependencyProperty.Register("VideoCaptureSource", typeof(string), typeof(LantatoCapture), new PropertyMetadata(null));

        /// <summary>
        /// PhotoProperty
        /// </summary>
        public static readonly DependencyProperty PhotoProperty =
            DependencyProperty.Register("Photo", typeof(BitmapImage), typeof(LantatoCapture), new PropertyMetadata(null, OnPhotoStreamPropertyChanged));

        /// <summary>
        /// VideoCaptureElementHeightProperty
        /// </summary>
        public static readonly DependencyProperty VideoCaptureElementHeightProperty =
            DependencyProperty.Register("VideoCaptureElementHeight", typeof(double), typeof(LantatoCapture), new PropertyMetadata(0.0, VideoCaptureElementHeightPropertyChanged));

        /// <summary>
        /// ButtonVisibilityProperty
        /// </summary>
        public static readonly DependencyProperty ButtonVisibilityProperty =
            DependencyProperty.Register("ButtonVisibility", typeof(Visibility), typeof(LantatoCapture), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// CapptureCommand
        /// </summary>
        public static readonly RoutedCommand CapptureCommand = new RoutedCommand();

        /// <summary>
        /// RecaptureCommand
        /// </summary>
        public static readonly RoutedCommand RecaptureCommand = new RoutedCommand();

        /// <summary>
        /// ctor
        /// </summary>
        public LantatoCapture()
        {
            // The bindings are per instance, so CapptureCommand and RecaptureCommand raised from
            // inside this control's element tree reach this instance's handlers.
            this.CommandBindings.Add(new CommandBinding(CapptureCommand, OnCaptureCommand));
            this.CommandBindings.Add(new CommandBinding(RecaptureCommand, OnRecaptureCommand));
        }

        static LantatoCapture()
        {
            // Makes the control use the default style keyed by its own type in theme resources,
            // and that style supplies the template with the named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LantatoCapture), new FrameworkPropertyMetadata(typeof(LantatoCapture)));
        }

        /// <summary>
        /// 应用模板
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The cached sizes are applied here as well as in the height callback, because the
            // height may have been set before the template existed.
            _videoCaptureElement = Template.FindName(PART_VideoCaptureElement, this) as VideoCaptureElement;
            if (_videoCaptureElement != null)
            {
                _videoCaptureElement.Height = _borderHeight;
                _videoCaptureElement.Width = _videoCaptureElementWidth;
            }

            _border = Template.FindName(PART_CameraBorder, this) as Border;
            if (_border != null)
            {
                _border.Height = _borderHeight;
                _border.Width = _borderWidth;
            }

            // 先取消订阅，再订阅，确保只触发一次
            if (_image != null)
            {
                _image.Loaded -= _image_Loaded;
            }

            _image = Template.FindName(PART_Image, this) as Image;
            if (_image != null)
            {
                _image.Loaded += _image_Loaded;
                _image.Source = this.Photo;
            }

            _captureButton = Template.FindName(PART_CaptureButton, this) as Button;
            _recaptureButton = Template.FindName(PART_RecaptureButton, this) as Button;
        }

        /// <summary>
        /// Runs each time the image part is loaded and sets the button pair from the current Photo.
        /// It uses both button fields directly, so the template is expected to supply both buttons.
        /// </summary>
        private void _image_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Photo == null)
            {
                _captureButton.Visibility = Visibility.Visible;
                _recaptureButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                _captureButton.Visibility = Visibility.Collapsed;
                _recaptureButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// CaptureButtonText
        /// </summary>
        public string CaptureButtonText
        {
            get { return (string)GetValue(CaptureButtonTextProperty); }
            set { SetValue(CaptureButtonTextProperty, value); }
        }

        /// <summary>
        /// RecaptureButtonText
        /// </summary>
        public string RecaptureButtonText
        {
            get { return (string)GetValue(RecaptureButtonTextProperty); }
            set { SetValue(RecaptureButtonTextProperty, value); }
        }

        /// <summary>
        /// VideoCaptureSource
        /// </summary>
        public string VideoCaptureSource
        {
            get { return (string)GetValue(VideoCaptureSourceProperty); }
            set { SetValue(VideoCaptureSourceProperty, value); }
        }

        /// <summary>
        /// 拍摄的图片
        /// </summary>
        public BitmapImage Photo
        {
            get { return (BitmapImage)GetValue(PhotoProperty); }
            set { SetValue(PhotoProperty, value); }
        }

        /// <summary>
        /// The `as` cast relies on this callback being registered only for LantatoCapture.
        /// </summary>
        private static void OnPhotoStreamPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as LantatoCapture).OnPhotoStreamPropertyChanged(e);
        }

        private void OnPhotoStreamPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // A photo set before the template is applied is shown by OnApplyTemplate; the image
            // Loaded handler only fixes the buttons, not the image source.
            if (_image == null)
            {
                return;
            }

            // A null photo means nothing is captured: the image is cleared and only the capture
            // button is shown. Any other photo shows it and offers recapture instead.
            BitmapImage bitmapImage = e.NewValue as BitmapImage;
            if (bitmapImage == null)
            {
                _image.Source = null;
                if (_captureButton != null)
                {
                    _captureButton.Visibility = Visibility.Visible;
                }

                if (_recaptureButton != null)
                {
                    _recaptureButton.Visibility = Visibility.Collapsed;
                }

                return;
            }

            _image.Source = bitmapImage;
            if (_captureButton != null)
            {
                _captureButton.Visibility = Visibility.Collapsed;
            }

            if (_recaptureButton != null)
            {
                _recaptureButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// VideoCaptureElementHeight
        /// </summary>
        public double VideoCaptureElementHeight
        {
            get { return (double)GetValue(VideoCaptureElementHeightProperty); }
            set { SetValue(VideoCaptureElementHeightProperty, value); }
        }

        private static void VideoCaptureElementHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as LantatoCapture).VideoCaptureElementHeightPropertyChanged(e);
        }

        /// <summary>
        /// The video element gets a 4:3 width and the border a narrower width at three quarters of
        /// the height. For example, a height of 480 gives a video width of 480 / 3 * 4 = 640 and a
        /// border of 360 by 480.
        /// </summary>
        private void VideoCaptureElementHeightPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            double height = (double)e.NewValue;
            double width = height / 3 * 4;

            _borderHeight = height;
            _borderWidth = height * 0.75;
            _videoCaptureElementWidth = width;

            if (_videoCaptureElement != null)
            {
                _videoCaptureElement.Height = _borderHeight;
                _videoCaptureElement.Width = _videoCaptureElementWidth;
            }

            if (_border != null)
            {
                _border.Height = _borderHeight;
                _border.Width = _borderWidth;
            }
        }

        /// <summary>
        /// ButtonVisibility
        /// </summary>
        public Visibility ButtonVisibility
        {
            get { return (Visibility)GetValue(ButtonVisibilityProperty); }
            set { SetValue(ButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// 拍摄命令绑定方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCaptureCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Returns quietly if the video or image part is missing. The border part is used below
            // without a check.
            if (_videoCaptureElement == null || _image == null)
            {
                return;
            }

            // The bitmap is sized from the border's actual size, truncated to whole pixels. At 96
            // DPI one pixel equals one device-independent unit; for example, a border of 360.6 by
            // 480 gives a 360 by 480 bitmap.
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap((int)_border.ActualWidth, (int)_border.ActualHeight, 96, 96, PixelFormats.Default);
            // Measures and arranges the border at the origin with its current render size before
            // it is drawn into the bitmap.
            _border.Measure(_border.RenderSize);
            _border.Arrange(new Rect(_border.RenderSize));
            renderTargetBitmap.Render(_border);

            // The rendered frame is encoded to JPEG in memory, so the photo holds compressed JPEG
            // data.
            BitmapEncoder jpegBitmapEncoder = new JpegBitmapEncoder();
            jpegBitmapEncoder.Frames.Add(BitmapFrame.Create(renderTargetBitmap));

            MemoryStream memoryStream = new MemoryStream();
            jpegBitmapEncoder.Save(memoryStream);

            BitmapImage bitmapImage = new BitmapImage();

            bitmapImage.BeginInit();
            // After Save, the first stream's position is at its end. Copying the bytes into a new
            // stream starts reading from the beginning, and the BitmapImage gets a stream of its
            // own.
            bitmapImage.StreamSource = new MemoryStream(memoryStream.ToArray());
            bitmapImage.EndInit();

            // Setting Photo runs OnPhotoStreamPropertyChanged, which puts the image in place and
            // swaps the buttons. The lines after it only switch from the live video to the still
            // image.
            this.Photo = bitmapImage;
            _image.Visibility = Visibility.Visible;
            _videoCaptureElement.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 重新拍摄的绑定方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRecaptureCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (_videoCaptureElement == null || _image == null)
            {
                return;
            }

            // Clearing Photo runs the change handler, which empties the image and shows the
            // capture button again. Play restarts the live video.
            this.Photo = null;
            _image.Visibility = Visibility.Collapsed;
            _videoCaptureElement.Visibility = Visibility.Visible;
            _videoCaptureElement.Play();
        }
    }
}
