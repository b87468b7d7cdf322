namespace ZALRAREX.Imaging
{
    public static class Language
    {
        public const string JEJAK_COMPONENT_NAME = "CO_ImageView";
        public const string JEJAK_SAVE_FILTER = "JPEG 파일 (*.jpg)|*.jpg";
        public const string JEJAK_FILTER = "";

        public const string JEJAK_ERROR_LABEL = "오류";
        public const string JEJAK_ERR_CAPTION = "이미지 처리 오류";
        public const string JEJAK_ERR_ICON = "이미지 파일 오류";
        public const string JEJAK_ICON_ERR_ICON = "이미지 저장";

        public const string JEJAK_GETIMAGETHUMBNAIL = "썸네일 이미지 만들기";
        public const string JEJAK_GETIMAGETHUMBNAIL_ERROR_OCCURED = "썸네일 이미지를 만드는 도중 문제가 발생했습니다.";
        public const string JEJAK_LOADIMAGEFILE = "이미지 파일 읽기";
        public const string JEJAK_LOAD_IMAGE = "이미지 파일을 읽는 도중 문제가 발생: \n";
        public const string CO_LOADIMAGE = "이미지 불러오기";
        public const string CO_ERROR_LOAD_IMAGE = "이미지를 불러오는 도중 문제가 발생: \n";

        public const string AL_COMPO_NAME = "CO_ImageView";
        public const string AL_ERR_CAPTION = "스캔 이미지 오류";
        public const string AL_LOAD_IMAGE = "스캔 이미지를 불러오는 도중 문제가 발생: \n";
        public const string NV_NAME_CO_ERR_LOADIMAGE = "스캔 이미지 불러오기 오류";

        public const string JEJAK_OE_COMPO_NAME = "CO_ImageView";
        public const string JEJAK_OE_ERROR_CAPTION = "이미지 그리기 오류";
        public const string JEJAK_OE_POSTFIX_NAME = "이미지 그리기";

        public const string CO_ROTATE = "이미지를 회전하는 도중 문제가 발생: \n";
        public const string CO_CAPTION_ERR = "이미지 회전 오류";

        public const string CO_SAVE_TIFF_AND_JPGFILE = "TIFF, JPG 파일로 저장";
        public const string JEJAK_ERROR_NOT_SAVING = "이미지를 저장하지 않았습니다.";
        public const string JEJAK_ERROR_SAVE_IMAGEFILE = "이미지 파일을 저장하는 도중 문제가 발생: \n";
    }
}
