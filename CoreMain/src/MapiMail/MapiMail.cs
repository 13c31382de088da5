// Stand-in for the maker's mail component, through which the program hands a mail to the mail
// host: it passes a new mail with its attachments to the mail program that Windows has
// registered for Simple MAPI (mapi32.dll). Where no MAPI mail program answers, the system's
// mailto: handler is opened instead, without attachments.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace CoreUtilities
{
    /// <summary>
    /// Opens a new mail in the user's mail program, with recipients and attached files, for the
    /// user to complete and send.
    /// </summary>
    public static class MapiMail
    {
        /// <summary>
        /// Simple MAPI codes: a recipient class of 1 puts the address on the To line; flag 0x1 lets
        /// MAPI show a logon prompt and 0x8 shows the mail to the user for editing; return 0 is
        /// success and 1 is the user closing the mail.
        /// </summary>
        private const int MapiTo = 1;
        private const int MapiLogonUi = 0x1;
        private const int MapiDialog = 0x8;
        private const int SuccessSuccess = 0;
        private const int MapiUserAbort = 1;

        /// <summary>
        /// A class, not a struct, so it is marshalled by reference as the pointer MAPISendMail
        /// expects; its field order and types must match the Simple MAPI message layout, with
        /// strings passed as ANSI.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int Reserved;
            public string Subject;
            public string NoteText;
            public string MessageType;
            public string DateReceived;
            public string ConversationId;
            public int Flags;
            public IntPtr Originator;
            public int RecipCount;
            public IntPtr Recips;
            public int FileCount;
            public IntPtr Files;
        }

        /// <summary>
        /// Copied by hand into an unmanaged array, so that each entry sits at a fixed stride from
        /// the start of the block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public int Reserved;
            public int RecipClass;
            public string Name;
            public string Address;
            public int EntryIdSize;
            public IntPtr EntryId;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int Reserved;
            public int Flags;
            public int Position;
            public string PathName;
            public string FileName;
            public IntPtr FileType;
        }

        /// <summary>
        /// A missing MAPI32.DLL or entry point shows up as an exception on the first call, which
        /// Send catches.
        /// </summary>
        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// Opens a new mail with the subject, text, recipients and attachments; recipients and
        /// attachments may be null. Returns true when the mail program took the mail or the user
        /// closed it.
        /// </summary>
        public static bool Send(string subject, string body, List<string> recipients, List<string> attachments = null)
        {
            // Null lists become empty ones, so the counts and loops in SendMapi need no null
            // checks.
            recipients = recipients ?? new List<string>();
            attachments = attachments ?? new List<string>();
            try
            {
                int result = SendMapi(subject, body, recipients, attachments);
                // A closed mail counts as handled, so no second mail is opened through mailto.
                if (result == SuccessSuccess || result == MapiUserAbort)
                {
                    return true;
                }
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
            }
            // Reached on any other MAPI return code or a missing DLL; this route carries no
            // attachments.
            return SendMailto(subject, body, recipients);
        }

        private static int SendMapi(string subject, string body, List<string> recipients, List<string> attachments)
        {
            // Unmanaged sizes serve as the stride: with three recipients the block holds 3 ×
            // recipSize bytes and recipient 2 starts at recips + 2 × recipSize.
            int recipSize = Marshal.SizeOf(typeof(MapiRecipDesc));
            int fileSize = Marshal.SizeOf(typeof(MapiFileDesc));
            // An empty list leaves the pointer at zero, which MAPI reads as no list and the
            // cleanup below skips.
            IntPtr recips = recipients.Count > 0 ? Marshal.AllocHGlobal(recipSize * recipients.Count) : IntPtr.Zero;
            IntPtr files = attachments.Count > 0 ? Marshal.AllocHGlobal(fileSize * attachments.Count) : IntPtr.Zero;
            try
            {
                for (int i = 0; i < recipients.Count; i++)
                {
                    MapiRecipDesc recip = new MapiRecipDesc { RecipClass = MapiTo, Name = recipients[i], Address = "SMTP:" + recipients[i] };
                    // The false argument is needed because freshly allocated memory holds no
                    // structure whose strings could be freed; StructureToPtr makes unmanaged
                    // copies of the strings.
                    Marshal.StructureToPtr(recip, recips + i * recipSize, false);
                }
                for (int i = 0; i < attachments.Count; i++)
                {
                    // A position of -1 tells MAPI not to place the attachment inside the body
                    // text; FileName is the name the mail shows.
                    MapiFileDesc file = new MapiFileDesc { Position = -1, PathName = attachments[i], FileName = Path.GetFileName(attachments[i]) };
                    Marshal.StructureToPtr(file, files + i * fileSize, false);
                }
                MapiMessage message = new MapiMessage
                {
                    Subject = subject,
                    NoteText = body,
                    RecipCount = recipients.Count,
                    Recips = recips,
                    FileCount = attachments.Count,
                    Files = files
                };
                // No session or parent window is passed, so MAPI logs on itself and shows the mail
                // for the user to finish and send.
                return MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MapiLogonUi | MapiDialog, 0);
            }
            finally
            {
                // The ANSI string copies made by StructureToPtr are freed entry by entry before
                // the blocks themselves are released.
                for (int i = 0; recips != IntPtr.Zero && i < recipients.Count; i++)
                {
                    Marshal.DestroyStructure(recips + i * recipSize, typeof(MapiRecipDesc));
                }
                for (int i = 0; files != IntPtr.Zero && i < attachments.Count; i++)
                {
                    Marshal.DestroyStructure(files + i * fileSize, typeof(MapiFileDesc));
                }
                if (recips != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(recips);
                }
                if (files != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(files);
                }
            }
        }

        private static bool SendMailto(string subject, string body, List<string> recipients)
        {
            // Subject and body are escaped so that, for example, "A&B" becomes "A%26B" and does
            // not end the parameter; recipients are joined with commas as given.
            string uri = "mailto:" + string.Join(",", recipients) + "?subject=" + Uri.EscapeDataString(subject ?? "")
                + "&body=" + Uri.EscapeDataString(body ?? "");
            try
            {
                // Shell execution is needed so that the mailto: address opens through its
                // registered handler instead of being started as a program.
                Process.Start(new ProcessStartInfo(uri) { UseShellExecute = true });
                return true;
            }
            catch (Exception)
            {
                // Any failure to start the handler is reported as false.
                return false;
            }
        }
    }
}
