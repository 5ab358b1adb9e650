/*
 * Shows the Win32 save-file dialog through GetSaveFileName and uses a hook procedure to add a JPEG
 * quality drop-down, a width box and resolution labels, with text in Italian or English depending
 * on the main form. The caller sets Filter, DefaultExt and FileName and then calls ShowDialog,
 * which records the active screen and installs HookProc before the dialog opens. On WM_INITDIALOG
 * the hook centres and enlarges the dialog, creates the extra controls, fills them from the main
 * form's resolution and crop selection, and keeps their handles in fields. On CDN_FILEOK it reads
 * the chosen quality and the typed width back into fields, and on WM_DESTROY it destroys the
 * stored handles. After OK, the caller reads FileName, EncodingType, Width and Height.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace EqualizeImageTool
{
    using C = System.Drawing;
    using D = System.Drawing.Imaging;
    using I = Imazen.WebP;
    using CButtonLib;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO.Compression;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A plain holder for export settings: JPEG quality, target file name, a resize flag with its
    /// factor, and a mode string.
    /// </summary>
    public class SaveInfo
    {
        public int Jpegquality { get; set; }
        public string Filename { get; set; }
        public bool Resize { get; set; }
        public int ResizeFactor { get; set; }
        public string Mode { get; set; }
    }

    /// <summary>
    /// The ordinal of each member is the index of the matching combo item added in HookProc, so A75
    /// is 0 and A100 is 25, and the number in the name is the quality shown. Adding, removing or
    /// reordering members breaks the cast from CB_GETCURSEL.
    /// </summary>
    public enum EncodingType
    {
        A75,
        A76,
        A77,
        A78,
        A79,
        A80,
        A81,
        A82,
        A83,
        A84,
        A85,
        A86,
        A87,
        A88,
        A89,
        A90,
        A91,
        A92,
        A93,
        A94,
        A95,
        A96,
        A97,
        A98,
        A99,
        A100
    }

    /// <summary>
    /// Wraps GetSaveFileName directly instead of the WinForms SaveFileDialog, because extra native
    /// controls can only be added from the hook procedure.
    /// </summary>
    public class SaveFileDialogWithEncoding
    {
        // The class receives wParam and lParam when a control on the
        // dialog is clicked.
        private const int CDN_FILEOK = -606;

        /// <summary>
        /// Read from the lParam of WM_NOTIFY. Only Code is used, and it is compared with
        /// CDN_FILEOK.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct NMHDR
        {
            public int HwndFrom;
            public int IdFrom;
            public int Code;
        }

        /// <summary>
        /// Native handles of controls created in WM_INITDIALOG. They are read again on CDN_FILEOK
        /// and destroyed on WM_DESTROY, and zero means no control was stored.
        /// </summary>
        private int m_LabelHandle;
        private int m_ComboHandle;

        private int m_WidthHandle;

        private int m_HeightHandle;
        /// <summary>
        /// Set to A94 when the dialog opens and overwritten with the combo's selection when the
        /// user accepts.
        /// </summary>
        private EncodingType m_EncodingType;

        /// <summary>
        /// Start with the main form's resolution when it is positive; on accept, m_width is
        /// replaced by the parsed width box, which is 0 if the text is not a number.
        /// </summary>
        private int m_width;
        private int m_height;

        /// <summary>
        /// Must be set before GetSaveFileName runs, because WM_INITDIALOG centres the dialog on
        /// these bounds.
        /// </summary>
        private Screen m_ActiveScreen;

        private const int OFN_ENABLEHOOK = 32;
        private const int OFN_EXPLORER = 524288;
        private const int OFN_FILEMUSTEXIST = 4096;
        private const int OFN_HIDEREADONLY = 4;
        private const int OFN_CREATEPROMPT = 8192;
        private const int OFN_NOTESTFILECREATE = 65536;
        private const int OFN_OVERWRITEPROMPT = 2;
        private const int OFN_PATHMUSTEXIST = 2048;
        private const int SWP_NOSIZE = 1;
        private const int SWP_NOMOVE = 2;
        private const int SWP_NOZORDER = 4;

        private const int WM_KILLFOCUS = 8;
        private const int WM_INITDIALOG = 272;
        private const int WM_DESTROY = 2;
        private const int WM_SETFONT = 48;
        private const int WM_GETFONT = 49;
        private const int WM_COMMAND = 273;
        private const int WM_GETTEXT = 13;

        private const int CBS_DROPDOWNLIST = 3;
        private const int CBS_HASSTRINGS = 512;
        private const int CB_ADDSTRING = 323;
        private const int CB_SETCURSEL = 334;
        private const int CB_GETCURSEL = 327;
        private const UInt32 WS_VISIBLE = 268435456;
        private const UInt32 WS_CHILD = 1073741824;
        private const UInt32 WS_TABSTOP = 65536;
        private const UInt32 WS_BORDER = 8388608;
        private const int ES_NUMBER = 8192;
        private const int WM_NOTIFY = 78;
        private const int WM_KEYDOWN = 256;

        /// <summary>
        /// Signature of the hook that comdlg32 calls for each dialog message. A return value of 0
        /// leaves the message to the dialog's default handling.
        /// </summary>
        private delegate int OFNHookProcDelegate(int hdlg, int msg, int wParam, int lParam);

        /// <summary>
        /// Sequential layout must match the native OPENFILENAME field order exactly, so fields must
        /// not be reordered or removed. lStructSize tells the API which layout it receives.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct OPENFILENAME
        {
            public int lStructSize;
            public IntPtr hwndOwner;
            public int hInstance;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpstrFilter;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpstrCustomFilter;
            public int nMaxCustFilter;
            public int nFilterIndex;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpstrFile;
            public int nMaxFile;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpstrFileTitle;
            public int nMaxFileTitle;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpstrInitialDir;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpstrTitle;
            public int Flags;
            public short nFileOffset;
            public short nFileExtension;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpstrDefExt;
            public int lCustData;
            /// <summary>
            /// Marshalled as a function pointer. The delegate lives in ofn for the duration of the
            /// blocking GetSaveFileName call.
            /// </summary>
            public OFNHookProcDelegate lpfnHook;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpTemplateName;
            public int pvReserved;
            public int dwReserved;
            public int FlagsEx;
        }

        /// <summary>
        /// In Filter, '|' separates display names and patterns, as in WinForms, for example
        /// "JPEG|*.jpg".
        /// </summary>
        private string m_Filter = "";
        private string m_DefaultExt = "";
        private string m_FileName = "";

        /// <summary>
        /// Blocks until the dialog closes and returns false on cancel or error.
        /// CommDlgExtendedError distinguishes the two.
        /// </summary>
        [DllImport("Comdlg32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool GetSaveFileName(ref OPENFILENAME lpofn);

        [DllImport("Comdlg32.dll")]
        static extern int CommDlgExtendedError();
        [DllImport("user32.dll")]
        static extern bool SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll")]
        static extern bool GetWindowRect(int hWnd, ref RECT lpRect);

        [DllImport("user32.dll")]
        static extern Int32 GetParent(Int32 hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern bool SetWindowText(int hWnd, string lpString);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool SendMessage(IntPtr hWnd, UInt32 Msg, int wParam, StringBuilder lParam);

        [DllImport("user32.dll")]
        static extern Int32 SendMessage(int hWnd, Int32 Msg, Int32 wParam, Int32 lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern Int32 SendMessage(Int32 hWnd, Int32 Msg, Int32 wParam, String lParam);

        [DllImport("user32.dll")]
        static extern bool DestroyWindow(Int32 hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int GetDlgItem(int hDlg, int nIDDlgItem);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int CreateWindowEx(int dwExStyle, string lpClassName, string lpWindowName, UInt32 dwStyle, int x, int y,
        int nWidth, int nHeight, int hWndParent, int hMenu, int hInstance, int lpParam);

        [DllImport("user32.dll")]
        private static extern bool ScreenToClient(Int32 hWnd, ref POINT lpPoint);

        /// <summary>
        /// Runs on the dialog thread during GetSaveFileName. It only handles WM_INITDIALOG,
        /// WM_NOTIFY with CDN_FILEOK, and WM_DESTROY, and always returns 0.
        /// </summary>
        int HookProc(int hdlg, int msg, int wParam, int lParam)
        {
            {
                switch (msg)
                {
                    // Placement of every created control is derived from existing dialog controls
                    // converted to client coordinates, so the layout follows the dialog's own.
                    case WM_INITDIALOG:
                        Rectangle screen = m_ActiveScreen.Bounds;
                        RECT rdlg = new RECT();

                        // With OFN_EXPLORER, hdlg is a child hook window, so its parent is the
                        // visible dialog that gets moved and receives the new controls.
                        int dlgHandle = GetParent(hdlg);

                        GetWindowRect(dlgHandle, ref rdlg);

                        // SetWindowPos requires left and top position, which we computer as
                        // the mean value from the screens dimensions and the dialog dimensions
                        // added with some value

                        int cxNew = (screen.Right + screen.Left - (rdlg.Right - rdlg.Left)) / 2;
                        // Example: screen Left 0, Right 1920 and dialog width 800 give (1920 + 0 -
                        // 800) / 2 = 560; Top 0, Bottom 1080 and dialog height 500 give 290.
                        int cyNew = (screen.Bottom + screen.Top - (rdlg.Bottom - rdlg.Top)) / 2;

                        // Keeps the width and makes the dialog 32 pixels taller than before,
                        // leaving space below the existing controls where the new ones are placed.
                        SetWindowPos(dlgHandle, 0, cxNew, cyNew, rdlg.Right - rdlg.Left, (rdlg.Bottom - rdlg.Top) + 32, SWP_NOZORDER);

                        // Finds the control with id 1089; its bottom-left corner anchors the
                        // quality label 16 pixels below it.
                        int cb = GetDlgItem(dlgHandle, 1089);
                        RECT rcb = new RECT();
                        GetWindowRect(cb, ref rcb);
                        POINT pcb = new POINT();
                        pcb.X = rcb.Left;
                        pcb.Y = rcb.Bottom;
                        // GetWindowRect returns screen coordinates, while CreateWindowEx on a
                        // child needs coordinates relative to the parent, hence the conversion.
                        ScreenToClient(dlgHandle, ref pcb);

                        // Assumes the first open form is Form1 and that it has a radio button
                        // named radioButtonIta. Otherwise the cast or the Checked access throws.
                        Form1 form1 = (Form1)Application.OpenForms[0];

                        RadioButton rb = (RadioButton)(form1.Controls["radioButtonIta"]);

                        // When the Italian radio button is checked, every added text is in
                        // Italian; otherwise it is in English.
                        string label = "";
                        if (rb.Checked)
                        {
                            label = "Compressione jpeg:";
                        }
                        else
                        {
                            label = "Jpeg Compression:";
                        }
                        int hwndLabel = CreateWindowEx(0,
              "STATIC",
              "mylabel",
              WS_CHILD | WS_VISIBLE | WS_TABSTOP,
              pcb.X,
              pcb.Y + 16,
              200,
              100,
              dlgHandle,
              0,
              0,
              0);

                        SetWindowText(hwndLabel, label);
                        // Copies the dialog's own font onto each created control so they match the
                        // dialog's standard controls.
                        int font = SendMessage(cb, WM_GETFONT, 0, 0);
                        // Set the font to the new window
                        SendMessage(hwndLabel, WM_SETFONT, font, 0);


                        //Text Input Height 
                        int cbi = GetDlgItem(dlgHandle, 1136);
                        RECT rcbi = new RECT();
                        GetWindowRect(cbi, ref rcbi);
                        POINT pcbi = new POINT();
                        pcbi.X = rcbi.Left;
                        pcbi.Y = rcbi.Bottom;
                        // The bottom-left of the control with id 1136 is the anchor for the combo,
                        // the width box and the three labels placed to its right.
                        ScreenToClient(dlgHandle, ref pcbi);
                        POINT pcbi2 = new POINT();
                        pcbi2.X = rcbi.Right;
                        pcbi2.Y = rcbi.Top;
                        ScreenToClient(dlgHandle, ref pcbi2);


                        //JPEG COMPRESSION

                        int hwndCombo = CreateWindowEx(0,
              "ComboBox",
              "mycombobox",
              WS_CHILD | WS_VISIBLE | WS_TABSTOP | CBS_DROPDOWNLIST | CBS_HASSTRINGS,
              pcbi.X,
              pcbi.Y + 8,
              45,
              100,
              dlgHandle,
              0,
              0,
              0);
                        // The combo is 45 pixels wide at pcbi.Y + 8. Labels use pcbi.Y + 12 so
                        // their text lines up with it.
                        SendMessage(hwndCombo, WM_SETFONT, font, 0);


                        //Detect outputted resolution from edit tab
                        string editWidth = "";
                        // Zero for ew or eh means no resolution and becomes an empty string in the
                        // labels and the width box.
                        string editHeight = "";
                        int cropWidth = 0;
                        int cropHeight = 0;
                        int ew = 0;
                        int eh = 0;

                        // The full output resolution reported by the main form. ew and eh keep it
                        // even when a crop selection exists.
                        Size psz = form1.GetResolution();
                        int ex = 0;
                        int ey = 0;
                        ew = psz.Width;
                        eh = psz.Height;

                        // Set when the selection covers the whole displayed picture, so the labels
                        // show the original size as the crop size instead of a rounded one.
                        bool fullSelection = false;

                        //if selection completely covers the picture, ease the export and its calculus in crop's cases
                        if (form1.rect != null)
                        {
                            // GetImageRectangle gives where and how large the image is drawn inside
                            // the control, which is needed to map the selection back to image
                            // pixels.
                            Rectangle rectangle = form1.GetImageRectangle();
                            //centered position
                            int xShift = rectangle.X;
                            int yShift = rectangle.Y;
                            int imgWidth = rectangle.Width;
                            int imgHeight = rectangle.Height;

                            //real position
                            int _xShift = 0;
                            int _yShift = 0;
                            // The scale factors below divide these image pixel sizes by the size
                            // of the picture as drawn on screen.
                            int _xShiftMax = psz.Width;
                            int _yShiftMax = psz.Height;

                            int sx = form1.rect.rect.X;
                            int sy = form1.rect.rect.Y;
                            int sW = form1.rect.rect.Width;
                            int sH = form1.rect.rect.Height;

                            //if the selection rect is the full visible picture, then no need to use perfect rounding
                            if ((xShift == 0 ? sx == 0 || sx == 1 : xShift == sx) &&
                            (yShift == 0 ? sy == 0 || sy == 1 : yShift == sy) &&
                            (xShift == 0 ? sW == imgWidth || sW == imgWidth - 1 : imgWidth == sW) &&
                            (yShift == 0 ? sH == imgHeight || sH == imgHeight - 1 : imgHeight == sH)
                                )
                            {
                                // A shift of zero on an axis allows a one-pixel tolerance: a start
                                // of 0 or 1 and a size equal to, or one less than, the drawn size.
                                // A non-zero shift needs an exact match.
                                fullSelection = true;
                            }

                            //ricalcola in base a 0,0 dell'immagine in figura
                            sx -= xShift;
                            // Makes the selection relative to the drawn picture's top-left instead
                            // of the control's top-left.
                            sy -= yShift;

                            //moltiplier for pixel manipulation upscaling or downscaling
                            double fW = (double)_xShiftMax / imgWidth;
                            double fH = (double)_yShiftMax / imgHeight;

                            ex = form1.MyRound(sx * fW);
                            ey = form1.MyRound(sy * fH);
                            cropWidth = form1.MyRound(sW * fW);
                            // The height comes from the width's scale (cropWidth / sW), not from
                            // fH, which keeps the selection's aspect ratio. Example: image
                            // 4000x3000 drawn at X 100 as 800x600, selection X 300, Y 50, 400x200:
                            // sx becomes 200, fW and fH are 5, ex 1000, ey 250, cropWidth 2000,
                            // cropHeight 200*2000/400 = 1000.
                            cropHeight = form1.MyRound(sH * (double)cropWidth / sW);

                            // _xShift and _yShift are zero, so ex and ey stay as the scaled
                            // offsets.
                            ex = _xShift + ex;
                            ey = _yShift + ey;

                        }

                        editWidth = ew != 0 ? ew.ToString() : "";
                        editHeight = eh != 0 ? eh.ToString() : "";

                        // Only a positive resolution replaces the stored size; otherwise the value
                        // set through the properties before ShowDialog stays.
                        if (ew > 0)
                        {
                            m_width = ew;
                        }
                        if (eh > 0)
                        {
                            m_height = eh;
                        }

                        // The x offset of this label differs between the two languages (55 or 74)
                        // because the strings differ in length and must end before the width box
                        // at pcbi.X + 199.
                        if (rb.Checked)
                        {

                            int hwndLabel4 = CreateWindowEx(0,
                           "STATIC",
                           "mylabel4",
                           WS_CHILD | WS_VISIBLE | WS_TABSTOP,
                           pcbi.X + 55,
                           pcbi.Y + 12,
                           150,
                           100,
                           dlgHandle,
                           0,
                           0,
                           0);

                            SetWindowText(hwndLabel4, "Per scalare,riduci la larghezza:");
                            SendMessage(hwndLabel4, WM_SETFONT, font, 0);
                        }
                        else
                        {
                            int hwndLabel4 = CreateWindowEx(0,
                             "STATIC",
                             "mylabel4",
                             WS_CHILD | WS_VISIBLE | WS_TABSTOP,
                             pcbi.X + 74,
                             pcbi.Y + 12,
                             150,
                             100,
                             dlgHandle,
                             0,
                             0,
                             0);

                            SetWindowText(hwndLabel4, "To resize,decrease width:");
                            SendMessage(hwndLabel4, WM_SETFONT, font, 0);
                        }

                        //Resize text input width
                        int hwndTextInputWidth = CreateWindowEx(0, "Edit", editWidth,
                                WS_CHILD | WS_VISIBLE | WS_TABSTOP | ES_NUMBER | WS_BORDER,
                                pcbi.X + 199, pcbi.Y + 8, 47, 20, dlgHandle, 0, 0, 0);

                        // ES_NUMBER lets the box accept digits only. It starts with the original
                        // width, so an unchanged box returns the full width on accept.
                        SendMessage(hwndTextInputWidth, WM_SETFONT, font, 0);

                        string editText;

                        // Builds the resolution label text in three cases: no selection shows only
                        // the original size; a full selection repeats it as the crop size;
                        // otherwise the computed crop size follows.
                        if (rb.Checked)
                        {
                            if (form1.rect == null)
                            {
                                editText = "Originale: " + editWidth + "x" + editHeight;
                            }
                            else if (fullSelection)
                            {
                                editText = "Originale: " + editWidth + "x" + editHeight + "\ncon crop: " + editWidth + "x" + editHeight;
                            }
                            else
                            {
                                editText = "Originale: " + editWidth + "x" + editHeight + "\ncon crop: " + cropWidth + "x" + cropHeight;
                            }
                        }
                        else
                        {
                            if (form1.rect == null)
                            {
                                editText = "Original: " + editWidth + "x" + editHeight;
                            }
                            else if (fullSelection)
                            {
                                editText = "Original: " + editWidth + "x" + editHeight + "\nwith crop:" + editWidth + "x" + editHeight;
                            }
                            else
                            {
                                editText = "Original: " + editWidth + "x" + editHeight + "\nwith crop:" + cropWidth + "x" + cropHeight;
                            }
                        }

                        // Placed right of the width box. It is 150x100 pixels, tall enough for the
                        // two-line text with a crop.
                        int hwndLabel5 = CreateWindowEx(0,
                              "STATIC",
                              "mylabel4",
                              WS_CHILD | WS_VISIBLE | WS_TABSTOP,
                              pcbi.X + 255,
                              pcbi.Y + 12,
                              150,
                              100,
                              dlgHandle,
                              0,
                              0,
                              0);

                        SetWindowText(hwndLabel5, editText);
                        SendMessage(hwndLabel5, WM_SETFONT, font, 0);


                        //Resize text input height
                        int hwndTextInputHeight = 0;

                        // Items go in ascending order from 75, so index i shows quality 75 + i and
                        // matches the EncodingType ordinal.
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "75");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "76");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "77");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "78");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "79");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "80");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "81");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "82");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "83");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "84");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "85");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "86");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "87");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "88");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "89");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "90");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "91");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "92");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "93");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "94");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "95");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "96");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "97");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "98");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "99");
                        SendMessage(hwndCombo, CB_ADDSTRING, 0, "100");

                        // A94 has ordinal 19, which selects the item "94" as the default every
                        // time the dialog opens.
                        m_EncodingType = EncodingType.A94;
                        SendMessage(hwndCombo, CB_SETCURSEL, (int)m_EncodingType, 0);
                        // Stores the handles so the CDN_FILEOK and WM_DESTROY branches, which run
                        // in later calls of this hook, can reach the controls.
                        m_LabelHandle = hwndLabel;
                        m_ComboHandle = hwndCombo;
                        m_WidthHandle = hwndTextInputWidth;
                        m_HeightHandle = hwndTextInputHeight;
                        break;
                    // lParam carries a pointer to the header, which is copied into a managed NMHDR
                    // before its Code is checked.
                    case WM_NOTIFY:
                        // The sender is casted to the structure NMHDR which
                        // the first filed is sender's hWnd  the secound filed
                        // the specific notification code, and data (if there
                        // is any).

                        NMHDR nmhdr = (NMHDR)Marshal.PtrToStructure(new IntPtr(lParam), typeof(NMHDR));

                        // When the dialog was accepted, notified with CDN_FILEOK
                        // (notification before close)

                        if (nmhdr.Code == CDN_FILEOK)
                        {
                            // The selected index becomes the enum value directly, relying on the
                            // item order set in WM_INITDIALOG.
                            m_EncodingType = (EncodingType)SendMessage(m_ComboHandle, CB_GETCURSEL, 0, 0);
                            // WM_GETTEXT takes the buffer size including the terminating null, so
                            // the capacity is the text length plus 1.
                            StringBuilder widthString = new StringBuilder(0x1 + GetWindowTextLength((IntPtr)m_WidthHandle));

                            SendMessage((IntPtr)(m_WidthHandle), WM_GETTEXT, widthString.Capacity, widthString);
                            int width;
                            // When the text does not parse, TryParse leaves width at 0, and that 0
                            // is stored as the chosen width.
                            int.TryParse(widthString.ToString(), out width);
                            m_width = width;

                            StringBuilder heightString = new StringBuilder(0x1 + GetWindowTextLength((IntPtr)m_HeightHandle));

                            SendMessage((IntPtr)(m_HeightHandle), WM_GETTEXT, heightString.Capacity, heightString);
                            int height;
                            int.TryParse(heightString.ToString(), out height);
                            m_height = height;
                        }

                        break;
                    // Destroys the stored controls when the hook window is being destroyed; a zero
                    // handle is skipped.
                    case WM_DESTROY:
                        if (m_ComboHandle != 0)
                        {
                            DestroyWindow(m_ComboHandle);
                        }
                        if (m_WidthHandle != 0)
                        {
                            DestroyWindow(m_WidthHandle);
                        }
                        if (m_HeightHandle != 0)
                        {
                            DestroyWindow(m_HeightHandle);
                        }
                        if (m_LabelHandle != 0)
                        {
                            DestroyWindow(m_LabelHandle);
                        }
                        break;
                }

                // return true to let the hook procedure process the
                // message further (e.g. by the dialog), or false to
                // stop its further processing

                return 0;
            }
        }

        public string DefaultExt
        {
            get { return m_DefaultExt; }
            set { m_DefaultExt = value; }
        }

        public string Filter
        {
            get { return m_Filter; }
            set { m_Filter = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }
        /// <summary>
        /// After ShowDialog returns OK, this holds the quality chosen in the combo; a value set
        /// beforehand is replaced by A94 when the dialog opens.
        /// </summary>
        public EncodingType EncodingType
        {
            get { return m_EncodingType; }
            set { m_EncodingType = value; }
        }
        /// <summary>
        /// After OK, this holds the number from the width box, or 0 if it did not parse.
        /// </summary>
        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }
        public int Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        /// <summary>
        /// Returns OK with the chosen path in FileName, Cancel when the user cancels, and throws
        /// ApplicationException with the extended error code when the dialog fails.
        /// </summary>
        public DialogResult ShowDialog()
        {
            OPENFILENAME ofn = new OPENFILENAME();
            // Marshal.SizeOf gives the unmanaged size of the struct, which the API uses to
            // recognise the structure.
            ofn.lStructSize = Marshal.SizeOf(ofn);
            // Turns "JPEG|*.jpg" into "JPEG\0*.jpg\0"; the marshaller adds one more null, giving
            // the double-null ending the API needs.
            ofn.lpstrFilter = m_Filter.Replace('|', '\0') + '\0';
            // The 512 padding spaces make room in the buffer for a returned path longer than the
            // initial name, and nMaxFile reports that full length.
            ofn.lpstrFile = m_FileName + new string(' ', 512);
            ofn.nMaxFile = ofn.lpstrFile.Length;
            ofn.lpstrFileTitle = Path.GetFileName(m_FileName) + new string(' ', 512);
            ofn.nMaxFileTitle = ofn.lpstrFileTitle.Length;
            Form1 form1 = (Form1)Application.OpenForms[0];
            RadioButton rb = (RadioButton)(form1.Controls["radioButtonIta"]);
            if (rb.Checked)
            {
                ofn.lpstrTitle = "Salva immagine come";
            }
            else
            {
                ofn.lpstrTitle = "Save image as";
            }

            ofn.lpstrDefExt = m_DefaultExt;

            // Form.ActiveForm is the focused form of this application. The dialog is modal to it.
            ofn.hwndOwner = System.Windows.Forms.Form.ActiveForm.Handle;

            // Read by HookProc on WM_INITDIALOG, so it must be assigned before GetSaveFileName is
            // called.
            m_ActiveScreen = Screen.FromControl(Form.ActiveForm);

            // OFN_ENABLEHOOK together with OFN_EXPLORER makes the dialog call lpfnHook.
            // OFN_OVERWRITEPROMPT asks before replacing an existing file.
            ofn.Flags = OFN_NOTESTFILECREATE |
                OFN_EXPLORER |
                OFN_ENABLEHOOK |
    OFN_OVERWRITEPROMPT |
    OFN_HIDEREADONLY |
OFN_PATHMUSTEXIST;
            ofn.lpfnHook = new OFNHookProcDelegate(HookProc);

            if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                ofn.lStructSize -= 12;
            }

            // False covers both cancel and failure. A zero extended error means the user
            // cancelled.
            if (!GetSaveFileName(ref ofn))
            {
                int error = CommDlgExtendedError();
                if (error != 0)
                {
                    throw new System.ApplicationException("Couldn't show file open dialog - " + error.ToString());
                }
                else
                {
                    // Just a cancel
                    return DialogResult.Cancel;
                }
            }
            // Reads the path from the marshalled buffer after the dialog returns.
            m_FileName = ofn.lpstrFile;

            return DialogResult.OK;
        }

        /// <summary>
        /// Matches the native POINT layout for ScreenToClient, which converts the coordinates in
        /// place.
        /// </summary>
        private struct POINT
        {
            public int X;
            public int Y;
        }

        /// <summary>
        /// Matches the native RECT layout filled by GetWindowRect, in screen coordinates.
        /// </summary>
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
