<html><body><script>document.write(window.external.getWinFormData("TbItemList"));</script></body></html>
