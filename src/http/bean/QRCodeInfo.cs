namespace printtransfer.http.bean
{
    /**
  * 二维码的相关信息
  */
    public class QRCodeInfo
    {
        //二维码的图片地址
        public string small_qr_code_url { get; set; } = "";


        //二维码的细节界面地址（会有操作提示的）
        public string big_qr_code_url { get; set; } = "";

    }
}
