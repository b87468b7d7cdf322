/*
 * Holds the captions, action names and error texts that the imaging controls show to the user, as
 * constants the tests can compare against.
 */
namespace ZALRAREX.Imaging
{
    public static class Language
    {
        public const string COMPONENT_NAME = "CO_ImageView";
        /// <summary>
        /// Uses the file-dialog filter form "description|pattern", so the save dialog offers only
        /// JPEG files.
        /// </summary>
        public const string SAVE_FILTER = "JPEG 파일 (*.jpg)|*.jpg";
        public const string SAVE_FOLDER = "";

        public const string ERROR_CAPTION = "오류";
        public const string IMAGE_ERROR_CAPTION = "이미지 처리 오류";
        public const string IMAGE_FILE_ERROR_CAPTION = "이미지 파일 오류";
        public const string SAVE_IMAGE = "이미지 저장";

        public const string GET_THUMBNAIL = "썸네일 이미지 만들기";
        public const string GET_THUMBNAIL_ERROR = "썸네일 이미지를 만드는 도중 문제가 발생했습니다.";
        public const string LOAD_IMAGE_FILE = "이미지 파일 읽기";
        /// <summary>
        /// Texts ending in a newline are prefixes: the viewer tests expect a failed file load to
        /// show a message starting with this text and to log a line containing LOAD_IMAGE_FILE.
        /// </summary>
        public const string LOAD_IMAGE_FILE_ERROR = "이미지 파일을 읽는 도중 문제가 발생: \n";
        public const string LOAD_IMAGE = "이미지 불러오기";
        public const string LOAD_IMAGE_ERROR = "이미지를 불러오는 도중 문제가 발생: \n";

        public const string SCAN_IMAGE_ERROR_CAPTION = "스캔 이미지 오류";
        public const string LOAD_SCAN_IMAGE_ERROR = "스캔 이미지를 불러오는 도중 문제가 발생: \n";
        public const string LOAD_SCAN_IMAGE_ERROR_CAPTION = "스캔 이미지 불러오기 오류";

        public const string PAINT_ERROR_CAPTION = "이미지 그리기 오류";
        public const string PAINT_IMAGE = "이미지 그리기";

        public const string ROTATE_ERROR = "이미지를 회전하는 도중 문제가 발생: \n";
        public const string ROTATE_ERROR_CAPTION = "이미지 회전 오류";

        public const string SAVE_TIFF_AND_JPG_FILE = "TIFF, JPG 파일로 저장";
        public const string NOT_SAVED = "이미지를 저장하지 않았습니다.";
        public const string SAVE_IMAGE_FILE_ERROR = "이미지 파일을 저장하는 도중 문제가 발생: \n";
    }
}
