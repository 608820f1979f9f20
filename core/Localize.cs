/*
 * Translates user-facing messages by using the Japanese text itself as the lookup key.
 * SetCurrentLanguage sets one process-wide language that every later GetText call reads. In
 * Japanese the key comes back unchanged; in English the call returns the table entry, or the key
 * when there is none. Texts with %s keep the placeholder in both languages, and callers fill it
 * with string.Replace after translating.
 */
using System.Collections.Generic;

namespace UpdateCore
{
    /// <summary>
    /// The Japanese text is the key. In English, GetText returns the table's text, or the key
    /// when the table has none.
    /// </summary>
    public static class Localize
    {
        public enum Language
        {
            Japanese = 0,
            English = 1,
        }

        /// <summary>
        /// Static and shared by every caller in the process. It starts as Japanese, so GetText
        /// returns its keys unchanged until SetCurrentLanguage(English) is called.
        /// </summary>
        private static Language currentLanguage = Language.Japanese;

        /// <summary>
        /// A key must match the Japanese passed to GetText exactly, including punctuation and the
        /// \n. A text that differs in any character falls back to the Japanese.
        /// </summary>
        private static readonly Dictionary<string, string> englishText = new Dictionary<string, string>
        {
            { "エラー", "Error" },
            { "確認", "Confirm" },
            { "アップデータ", "Updater" },
            { "アップデート対象", "Update targets" },
            { "アップデート内容", "Update contents" },
            { "同じバージョンのファイルを再適用する", "Reapply files of the same version" },
            { "詳細->", "Details->" },
            { "戻る", "Back" },
            { "パス設定", "Set folders" },
            { "終了", "Exit" },
            { "次へ", "Next" },
            { "適用", "Apply" },
            { "アップデートを開始しますか？", "Start the update?" },
            { "「%s」が存在するフォルダを指定して下さい。", "Select the folder that holds \"%s\"." },
            { "アップデート中です。", "Updating." },
            { "キャンセル", "Cancel" },
            { "完了", "Completed" },
            { "アップデート作業が正常に完了しました。", "The update completed successfully." },
            { "アップデート作業が中断されました。", "The update was stopped." },
            { "アップデートを中断しますか？", "Stop the update?" },
            { "更新", "Update" },
            { "スキップ", "Skip" },
            { "アップデート対象のフォルダが設定されていません。", "No target folder is set." },
            { "フォルダに「%s」が存在しません。", "\"%s\" is not in the folder." },
            { "「%s」が見つかりません。\nこのファイルが入ったディスクを挿入して「はい」を押して下さい。", "\"%s\" was not found.\nInsert the disc that holds this file and press Yes." },
        };

        public static void SetCurrentLanguage(Language language)
        {
            currentLanguage = language;
        }

        public static string GetText(string japanese)
        {
            string text;
            // In Japanese mode no lookup happens. For example, GetText("完了") gives "完了" in
            // Japanese and "Completed" in English.
            if (currentLanguage == Language.English && englishText.TryGetValue(japanese, out text))
            {
                return text;
            }
            return japanese;
        }
    }
}
