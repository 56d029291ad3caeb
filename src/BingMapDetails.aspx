<%@ Page Language="C#" Inherits="BingMap.Web.windowDisplay" %>
<html>
<head id="Head1" runat="server">
    <script type="text/javascript">
        // Shows the dashboard in the frame at the given size, names the window and keeps the
        // camera flag where the map that opened the window can read it.
        function loadDashboard(url, name, isCameraSensitive, width, height)
        {
            var frame = document.getElementById('dashboard');
            frame.width = width;
            frame.height = height;
            frame.src = url;
            document.title = name;
            document.getElementById('isCameraSensitive').value = isCameraSensitive;
        }
    </script>
</head>
<body id="Body" runat="server">
    <input type="hidden" id="isCameraSensitive" />
    <iframe id="dashboard" frameborder="0"></iframe>
</body>
</html>
