/*
 * 替身: UserAPI/UniReports.dll (注册信息的加密与解密). 真正的库不可得; 本替身拒绝一切请求:
 * 两个函数都返回 FALSE, 不写出任何结果, 系统因此永远不会显示为已注册.
 */
int UniConvert(const char *text, const char *msg, char **result)
{
    return 0;
}

int UniUnConvert(const char *text, const char *msg, char **result)
{
    return 0;
}
